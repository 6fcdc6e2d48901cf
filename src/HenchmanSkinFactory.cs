/*
 * Builds a HenchmanSkin with a random head, clothes, skin color and gun taken from the config, and
 * gives shades to about half of the skins.
 */
using System;
using UnityEngine;

public class HenchmanSkinFactory
{
    public static HenchmanSkin RandomSkin(int seed = -1)
    {

        // Any seed other than -1 reseeds Unity's global random state, which also changes later
        // random calls elsewhere.
        if(seed != -1)
        {
            UnityEngine.Random.InitState(seed);
        }

        HenchmanSkinConfig cfg = HenchmanSkinConfig.Instance;

        return new HenchmanSkin
        {
            Head = ArrayHelper.RandomElement(ref cfg.AllHeads),
            ClothesColor = ArrayHelper.RandomElement(ref cfg.ClothesColors),
            SkinColor = ArrayHelper.RandomElement(ref cfg.SkinColors),
            Shades = UnityEngine.Random.Range(0f, 1f) >= 0.5f ? ArrayHelper.RandomElement(ref cfg.AllShades) : null,
            Gun = ArrayHelper.RandomElement(ref cfg.AllGuns)
        };
    }
}
