/*
 * Moves a chip sprite each frame from its start toward a target point. On arrival it has the game
 * script place the matching 3D chips, writes the bet amount to the label and destroys itself.
 * Update does nothing until initializeObj has been called.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

public class ObjectMovement : MonoBehaviour {

	public SpriteRenderer spriteRenderer;
	Vector3 endPos = new Vector3 ();
	public float timeToEnd = 0.2f;
	public float minDistance = 0.2f;
	bool isStart = false;
	AndarBaharScript andarBaharScript;
	int betIndex;
	int betValueAmt;
	Vector3 startPos;
	TextMesh betValueText;
	public bool isWinObject = false;
	TextMesh txtWin;
	float totalWin;
	WIN_VALUES winValueEnum;
	public void initializeObj(Sprite _sprite, Vector3 _startPos , Vector3 _endPos , AndarBaharScript _andarBaharScript , ref int _betIndex , int _betValueAmt , TextMesh _betValueText , Vector3 _startPos3D)
	{
		spriteRenderer.sprite = _sprite;
		transform.position = _startPos;
		endPos = _endPos;
		isStart = true;
		andarBaharScript = _andarBaharScript;
		// The ref value is copied here, so place3DChips later receives this field, not the
		// caller's variable.
		betIndex = _betIndex;
		betValueAmt = _betValueAmt;
		startPos = _startPos3D;
		betValueText = _betValueText;
	}

	// Update is called once per frame
	void Update () {
		if (isStart)
		{
			// Each frame covers timeToEnd of the remaining gap, so with 0.2 a gap of 1 shrinks to
			// 0.8, then 0.64, and never closes exactly; the distance check ends the move.
			transform.position = Vector3.Lerp (transform.position, endPos, timeToEnd);
			if(Vector3.Distance (transform.position, endPos) < minDistance)
			{
				isStart = false;
				andarBaharScript.place3DChips (ref betIndex, betValueAmt, startPos);

				betValueText.text = betValueAmt.ToString();

                Destroy(gameObject);
            } 
		} 
	}
}
