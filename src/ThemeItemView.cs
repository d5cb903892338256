/*
 * Displays one theme swatch in the shop and sets its lock, check, frames, light and mask from the
 * bought and current-theme records in Utils.
 */
using Bravivio;
using UnityEngine;
using UnityEngine.UI;

public class ThemeItemView : Item
{

    public override void Start()
    {
        base.Start();

        CurrLocalScale = new Vector3(0.7f, 0.7f, 1.0f);
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        bool IsBuy = Utils.IsBuyTheme(Index);

        bool IsUse = IsBuy == true && Utils.GetCurrTheme() != Index;

        bool IsCurr = IsBuy == true && Utils.GetCurrTheme() == Index;

        // The toggle shows on a locked theme or on the current one, and hides on a bought theme
        // that is not in use.
        Toggle.SetActive(!IsBuy || Utils.GetCurrTheme() == Index);
        Lock.SetActive(!IsBuy);
        Check.SetActive(IsCurr);

        RotationLight.SetActive(Utils.GetCurrTheme() == Index);

        YellowFrame.SetActive(IsCurr);
        WhiteFrame.SetActive(Utils.GetCurrTheme() == Index);

        PinkFrame.SetActive(!IsCurr);

        Mask.SetActive(Utils.GetCurrTheme() != Index);
    }

    public void SetSprite(Sprite _sprite)
    {
        ItemImg.sprite = _sprite;
    }

    public void SetColor(Color _color)
    {
        ItemImg.color = _color;
    }
}
