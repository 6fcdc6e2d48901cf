using UnityEngine;

/// <summary>
/// The two skyline layers behind the city. Each new skyline is a fresh row of blocks of random
/// heights, coloured by its layer's top-to-bottom gradient.
/// </summary>
public class CitySkyline : MonoBehaviour {

	public static CitySkyline Instance { get; protected set; }

	public GradientColorModifier layer1;
	public GradientColorModifier layer2;
	public RectTransform BlockPrefab;

	public int blocksPerLayer = 12;
	public float blockWidth = 60f;
	public float minBlockHeight = 80f;
	public float maxBlockHeight = 320f;

	void Awake() {
		Instance = this;
	}

	public static void CreateNewSkyline(Color layer1Top, Color layer1Bottom, Color layer2Top, Color layer2Bottom) {
		Instance.createLayer(Instance.layer1, layer1Top, layer1Bottom);
		Instance.createLayer(Instance.layer2, layer2Top, layer2Bottom);
	}

	void createLayer(GradientColorModifier layer, Color top, Color bottom) {
		layer.AnimateToColor(top, bottom, 0);

		Rendering.DestroyChildrenImmediate(layer.transform);
		for (int i = 0; i < blocksPerLayer; i++) {
			RectTransform blockT = PrefabHelper.AddChild(BlockPrefab, layer.transform);
			blockT.name = "Block" + i;
			blockT.sizeDelta = new Vector2(blockWidth, Random.Range(minBlockHeight, maxBlockHeight));
			blockT.anchoredPosition = new Vector2(i * blockWidth, 0);
		}
	}
}
