/*
 * Recolors the city background from the territory config of the current main boss, once on Start
 * and again whenever a killed boss is not a henchman. The sky gradient on the first child animates
 * between a darker and a lighter shade of that base color. The two skyline layers get the base
 * color times their own top and bottom tints. Start subscribes to the boss-killed event and
 * OnDestroy unsubscribes.
 */
using UnityEngine;

public class CityBackground : MonoBehaviour {

	public static CityBackground Instance;

	public Color mainColor;
	public float skyColorAnimateTime;
	public float skyColorShift;
	public Color layer1ColorMultiplyTop;
	public Color layer1ColorMultiplyBottom;
	public Color layer2ColorMultiplyTop;
	public Color layer2ColorMultiplyBottom;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		RefreshBackground();

		Core.Event.EventDispatcher.BossKilled += OnBossKilled;
	}

	private void OnDestroy()
	{
		Core.Event.EventDispatcher.BossKilled -= OnBossKilled;
	}

	private void OnBossKilled(Core.Model.Boss bossKilled)
	{
		bool wasMainBoss = ! bossKilled.isHenchman;
		if (wasMainBoss) {
			RefreshBackground ();
		}
	}

	public void RefreshBackground()
	{
		Core.Model.TerritoryConfig config = Core.Model.TerritoryConfigFactory.FromBossNumber (BossManager.Instance.CurrentMainBossNumber);
		mainColor = config.bgColor;

		GradientColorModifier grad = transform.GetChild(0).GetComponent<GradientColorModifier>();
		grad.AnimateToColor(ColorHelper.Darken(mainColor, skyColorShift), ColorHelper.Lighten(mainColor, skyColorShift), skyColorAnimateTime);
		// Color multiplication is per channel, so each tint scales the territory color red, green,
		// blue and alpha separately.
		CitySkyline.CreateNewSkyline(mainColor * layer1ColorMultiplyTop, mainColor * layer1ColorMultiplyBottom, mainColor * layer2ColorMultiplyTop, mainColor * layer2ColorMultiplyBottom);
	}
}
