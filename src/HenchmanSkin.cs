using System;
using UnityEngine;

[Serializable]
public class HenchmanSkin
{

    public Sprite Head;
    public Sprite Shades;
    public Sprite Gun;

    public Color SkinColor;

    public HenchmanClothesColor ClothesColor;

    /// <summary>
    /// Skin color goes on the head and hands, top color on the body and arms, and leg color on the
    /// legs only.
    /// </summary>
    public void ApplyTo(HenchmanCharacter character)
    {
        character.HeadImage.sprite = Head;
        character.HeadImage.color = SkinColor;

        character.LeftHandImage.color = SkinColor;
        character.RightHandImage.color = SkinColor;

        character.BodyImage.color = ClothesColor.Top;
        character.LeftArmImage.color = ClothesColor.Top;
        character.RightArmImage.color = ClothesColor.Top;

        character.LeftLegImage.color = ClothesColor.Legs;
        character.RightLegImage.color = ClothesColor.Legs;

        if(Shades != null)
        {
            character.ShadesImage.enabled = true;
            character.ShadesImage.sprite = Shades;
            // White removes any tint, so the sprite shows its own colors.
            character.ShadesImage.color = Color.white;
        }
        else
        {
            character.ShadesImage.enabled = false;
            character.ShadesImage.color = new Color(0,0,0,.01f); // We HAVE to do both of these or we have to change the prefab sprite itself to null
        }

        if(Gun != null)
        {
            character.GunImage.enabled = true;
            character.GunImage.sprite = Gun;
            character.GunImage.color = Color.white;
        }
        else
        {
            character.GunImage.enabled = false;
            character.GunImage.color = new Color(0, 0, 0, .01f); // We HAVE to do both of these or we have to change the prefab sprite itself to null
        }
    }
}
