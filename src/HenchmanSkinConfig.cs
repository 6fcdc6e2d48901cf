/*
 * Holds the sprite and color choices for henchman skins, which Instance fetches through
 * PrefabReference as Data/HenchmanSkinConfig. HenchmanClothesColor groups the top, leg and collar
 * colors.
 */
using System;
using UnityEngine;

[Serializable]
public class HenchmanSkinConfig : MonoBehaviour
{
    public Sprite[] AllHeads;

    public HenchmanClothesColor[] ClothesColors;

    public Color[] SkinColors;

    public Sprite[] AllShades;

    public Sprite[] AllGuns;

    public static HenchmanSkinConfig Instance {
        get { return PrefabReference.GetReference<HenchmanSkinConfig>("Data/HenchmanSkinConfig"); }
    }
}

[Serializable]
public class HenchmanClothesColor
{
    public Color Top;
    public Color Legs;
    public Color ShirtCollar;
}
