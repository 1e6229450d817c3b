/*
 * Labels a roulette bet button with its payout multiple, 36 divided by how many numbers it covers,
 * and shows the coin count instead while coins are on it.
 */
using UnityEngine;

public class RouletteBetButtonDetails : MonoBehaviour
{
	public int[] arrayOfRelatedIndex;
	public int betOnButton;
	private int multiPlyFactor;
	public TextMesh singleBetMesh;
	public SpriteRenderer ButtonGlowRender;
	private void Start()
	{
		// Integer division: covering 3 numbers gives 12, while 5 gives 7, which no case matches,
		// so the label stays blank.
		multiPlyFactor = 36 / arrayOfRelatedIndex.Length;
		setMultiplyFactor();
	}
	private void setMultiplyFactor()
	{
		switch (multiPlyFactor)
		{
		case 36:
			singleBetMesh.text = "36x";
			break;
		case 18:
			singleBetMesh.text = "18x";
			break;
		case 12:
			singleBetMesh.text = "12x";
			break;
		case 9:
			singleBetMesh.text = "9x";
			break;
		case 6:
			singleBetMesh.text = "6x";
			break;
		case 3:
			singleBetMesh.text = "3x";
			break;
		case 2:
			singleBetMesh.text = "2x";
			break;
		default:
			singleBetMesh.text = "";
			break;
		}
	}
	public void betUpdate(int coins)
	{
		// Zero or negative coins bring back the multiplier label.
		if (coins > 0)
		{
			singleBetMesh.text = coins.ToString();
		}
		else
		{
			setMultiplyFactor();
		}
	}
	public void resetBetButton()
	{
		singleBetMesh.text = "";
		betOnButton = 0;
		setMultiplyFactor();
	}
}
