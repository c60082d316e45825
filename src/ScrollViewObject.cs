/*
 * A skin list entry. A click stores its skin in the UpdateCharacterSkin static slot chosen by
 * partType, then makes the linked UpdateCharacterSkin rebuild the character texture.
 */
using UnityEngine;

public class ScrollViewObject : MonoBehaviour
{
    public Texture2D skin;
    public eSkinPartType partType;

    public UpdateCharacterSkin updateSkinScript;
    void OnClick()
    {
        // A partType outside these cases changes no slot but still triggers the rebuild.
        switch (partType)
        {
            case eSkinPartType.ARMS:
                UpdateCharacterSkin.arms = skin;
                break;
            case eSkinPartType.BODY:
                UpdateCharacterSkin.body = skin;
                break;
            case eSkinPartType.HEAD:
                UpdateCharacterSkin.head = skin;
                break;
            case eSkinPartType.HELMET:
                UpdateCharacterSkin.helmet = skin;
                break;
            case eSkinPartType.LEGS:
                UpdateCharacterSkin.legs = skin;
                break;
        }

		updateSkinScript.UpdateSkin();
    }
}
