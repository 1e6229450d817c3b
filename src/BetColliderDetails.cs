/*
 * Shows a bet amount on a table spot. Awake records the starting sprite and text position.
 * updateOnHundresSwitch clears the spot for zero, or shows the sprite, lifts the text and writes
 * the amount. resetBetColliders restores the recorded state, so Awake must run before either
 * method is called.
 */
using UnityEngine;

public class BetColliderDetails : MonoBehaviour
{
    // parts: [ background (sprite), numbersValue (text) ]
    public Transform numberTextTransform;
    public TextMesh betTextValue;
    public SpriteRenderer colliderBetRender;
    public Sprite originalSprite;
    Vector3 originalPositionOfTextValue;
    public Vector3 positionOfTextValue;

    private void Awake()
    {
        originalSprite = colliderBetRender.sprite;
        originalPositionOfTextValue = numberTextTransform.localPosition;
        positionOfTextValue = numberTextTransform.position;
    }

    public void displayBetCoins()
    {
        // The check stops repeated calls from stacking the 0.4 lift. The lift is applied once,
        // until a reset hides the sprite again.
        if (colliderBetRender.enabled == false)
        {
            colliderBetRender.enabled = true;
            numberTextTransform.localPosition = new Vector3(
                originalPositionOfTextValue.x,
                originalPositionOfTextValue.y + 0.4f,
                originalPositionOfTextValue.z
                );
        }
    }

    public void resetBetColliders()
    {
        colliderBetRender.sprite = originalSprite;
        colliderBetRender.enabled = false;
        numberTextTransform.localPosition = originalPositionOfTextValue;
        betTextValue.text = "";
    }

    public void updateOnHundresSwitch(int value)
    {
        // Any nonzero value is shown as is; for example, 300 enables the sprite and displays
        // "300".
        if (value == 0)
        {
            resetBetColliders(); return;
        }

        displayBetCoins();
        betTextValue.text = value.ToString();
    }
}
