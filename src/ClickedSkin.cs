/*
 * Skin shop button. Start shows the price and paints the preview model's renderers with the skin.
 * A click equips the skin if the name-keyed PlayerPrefs flag is set, or buys, equips and flags it
 * when cash suffices.
 */
using UnityEngine;

public class ClickedSkin : MonoBehaviour
{
    public Texture2D skin;
    public Material[] matsToUpdate;

    public int nPrice = 0;

    public UILabel priceLabel;

    // Use this for initialization
    void Start ()
    {
        priceLabel.text = "$" + nPrice;

        //apply main skin to preview skin
        Renderer[] rs = transform.Find("minecraft_rigV3.blend1").gameObject.GetComponentsInChildren<Renderer>();

        foreach(Renderer r in rs)
        {
            // Renderer.material gives this renderer its own material instance, so only the preview
            // changes.
            r.material.mainTexture = skin;
        }
    }

    /// <summary>
    /// Writes the skin into the shared materials and gives all five UpdateCharacterSkin part slots
    /// the same texture.
    /// </summary>
    void Equip()
    {
        foreach (Material m in matsToUpdate)
        {
            m.mainTexture = skin;
        }

        UpdateCharacterSkin.arms = skin;
        UpdateCharacterSkin.body = skin;
        UpdateCharacterSkin.head = skin;
        UpdateCharacterSkin.helmet = skin;
        UpdateCharacterSkin.legs = skin;
    }

    void Clicked()
    {
        if (PlayerPrefs.GetInt(gameObject.name) > 0)
        {
            Equip();
        }
        else if (UpdateCash.GetCash() >= nPrice)
        {
            UpdateCash.Purchase(nPrice);

            Equip();

            PlayerPrefs.SetInt(gameObject.name, 1);
        }
    }
}
