/*
 * Resizes its own RectTransform every frame, also in the editor, to the summed width and/or height
 * of its direct children plus padding.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SizerFromChildRect : MonoBehaviour
{
	public bool SetWidth = false;
	public bool SetHeight = false;
	
	public float VerticalPadding = 0f;
	public float HorizontalPadding = 0f;
	
	private RectTransform rectT;
	
	private float height;
	private float width;
	
	private void Awake()
	{
		rectT = transform.GetComponent<RectTransform>();
	}
	
	private void Update()
	{
		UpdateSize();
	}
	
	public void UpdateSize()
	{
		height = VerticalPadding;
		width = HorizontalPadding;
		
		// Children are summed as if stacked in one row or column: VerticalPadding 10 with child
		// heights 40 and 60 gives a height of 110. Inactive children are counted too.
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			RectTransform childTransform = child.GetComponent<RectTransform>();
			
			if (SetHeight)
			{
				height += childTransform.rect.height;
			}
			
			if (SetWidth)
			{
				width += childTransform.rect.width;
			}
		}
		
		if (SetHeight)
		{
			rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
		}
		
		if (SetWidth)
		{
			rectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		}
	}
}
