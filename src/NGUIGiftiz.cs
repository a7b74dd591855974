/*
 * At start, picks the attached sprite from a binding's button state: the plain logo for two
 * states, and a badge or warning variant for the other two. Any other state leaves the sprite
 * unchanged. Clicking the object forwards the click to the binding.
 */
using UnityEngine;

public class NGUIGiftiz : MonoBehaviour {

	// Use this for initialization
	void Start () {

        switch (GiftizBinding.giftizButtonState)
        {
            case GiftizBinding.GiftizButtonState.Giftiz:
                GetComponent<UISprite>().spriteName = "GiftizTileLogo";
                break;
            case GiftizBinding.GiftizButtonState.NoAlert:
                GetComponent<UISprite>().spriteName = "GiftizTileLogo";
                break;
            case GiftizBinding.GiftizButtonState.NewBadge:
                GetComponent<UISprite>().spriteName = "GiftizTileLogoBadge";
                break;
            case GiftizBinding.GiftizButtonState.NewMessage:
                GetComponent<UISprite>().spriteName = "GiftizTileLogoWarning";
                break;
        }
	}
    void OnClick()
    {
        GiftizBinding.buttonClicked();
    }
}
