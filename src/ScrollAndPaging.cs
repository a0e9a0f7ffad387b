using UnityEngine;

/// <summary>
/// A screen whose items stand in a row of pages, page k at x + k * _fPageWidth. A horizontal drag
/// turns the row one page left or right. InitScroll() also puts up the scroll camera, which goes
/// when the screen goes.
/// </summary>
public abstract class ScrollAndPaging : GUIItemsManager {

	public GameObject _scrollCameraPrefab;
	public float _fPageWidth = 1f;
	public int _iPageCount = 1;

	GameObject mScrollCamera;
	int miPage;

	public void InitScroll()
	{
		Init();
		if (_scrollCameraPrefab != null)
		{
			mScrollCamera = Instantiate(_scrollCameraPrefab);
		}
	}

	/// <summary>
	/// A release a tenth of the screen's width or more to the side of its press, more sideways than
	/// up or down, is a drag: leftwards shows the next page, rightwards the previous one.
	/// </summary>
	protected override bool OnRelease(Vector3 pressPos, Vector3 releasePos)
	{
		float dx = releasePos.x - pressPos.x;
		if (Mathf.Abs(dx) < Screen.width * 0.1f || Mathf.Abs(dx) < Mathf.Abs(releasePos.y - pressPos.y))
		{
			return false;
		}
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			int page = Mathf.Clamp(miPage + (dx < 0 ? 1 : -1), 0, _iPageCount - 1);
			foreach (GUIItem item in Items)
			{
				// An item inside another item moves with it.
				if (item != null && !InsideItem(item.transform))
				{
					item.transform.position += new Vector3((miPage - page) * _fPageWidth, 0f, 0f);
				}
			}
			miPage = page;
		}
		return true;
	}

	bool InsideItem(Transform t)
	{
		for (Transform p = t.parent; p != null && p != transform; p = p.parent)
		{
			if (p.GetComponent<GUIItem>() != null)
			{
				return true;
			}
		}
		return false;
	}

	void OnDestroy()
	{
		if (mScrollCamera != null)
		{
			Destroy(mScrollCamera);
		}
	}
}
