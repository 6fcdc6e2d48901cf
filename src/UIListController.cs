using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one row per data item, made from itemPrefab as direct children in data order. Rows are
/// reused on later refreshes, so a row may then show a different item. Only rows this controller
/// made are touched; spare ones are deactivated.
/// </summary>
public abstract class UIListController<TDisplay, TData> : MonoBehaviour where TDisplay : Component {
	public TDisplay itemPrefab;

	List<TDisplay> rows = new List<TDisplay>();

	public abstract TData[] GetDataItems();
	public abstract void RefreshDisplayItem(TDisplay displayItem, TData dataItem);

	public void Refresh() {
		TData[] data = GetDataItems();
		for (int i = 0; i < data.Length; i++) {
			if (i == rows.Count) {
				rows.Add(itemPrefab.AddChild(transform));
			}
			rows[i].gameObject.SetActive(true);
			rows[i].transform.SetSiblingIndex(i);
			RefreshDisplayItem(rows[i], data[i]);
		}
		for (int i = data.Length; i < rows.Count; i++) {
			rows[i].gameObject.SetActive(false);
		}
	}
}
