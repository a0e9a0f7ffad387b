using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. The manager sits on the screen's root; its items are the descendants with
/// a GUIItem. Init() runs the entry animations, then the state is Settled and
/// OnEntryAnimationCompleted() runs; setting State to Exiting runs the exit animations, then
/// OnExitAnimationCompleted() and onExitCompleteCallBack. While input is allowed, a press and
/// release on the same item calls OnSelectedEvent(item), and checkUserButtonInput() runs every frame.
/// </summary>
public abstract class GUIItemsManager : MonoBehaviour {

	public eGUI_ITEMS_MANAGER_STATE meState;
	public ScreenManager _screenManager;
	public bool itemManagerInteractionDisabled;

	public delegate void actionComplete();
	public actionComplete onExitCompleteCallBack;

	List<GUIItem> mItems;
	List<GUIItemButton> mTabs;
	GUIItem mPressedItem;
	bool mbPressed;
	Vector3 mvPressPos;
	int miAnimRun;

	public eGUI_ITEMS_MANAGER_STATE State
	{
		get { return meState; }
		set
		{
			bool startExit = value == eGUI_ITEMS_MANAGER_STATE.Exiting && meState != eGUI_ITEMS_MANAGER_STATE.Exiting;
			meState = value;
			if (startExit)
			{
				StartCoroutine(Animate(false));
			}
		}
	}

	/// <summary>
	/// The screen's items, found once (again by Init).
	/// </summary>
	protected List<GUIItem> Items
	{
		get
		{
			if (mItems == null)
			{
				mItems = new List<GUIItem>();
				Collect(transform, mItems);
			}
			return mItems;
		}
	}

	public void Init()
	{
		mItems = null;
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		StartCoroutine(Animate(true));
	}

	/// <summary>
	/// Moves the entry (or exit) animations of all items, active or not, one step a frame until all
	/// are in place. An item without one is in place at once; a later run cancels an earlier one.
	/// </summary>
	IEnumerator Animate(bool entry)
	{
		int run = ++miAnimRun;
		List<MenuItemAnim> anims = new List<MenuItemAnim>();
		if (entry)
		{
			List<MenuItemEntryAnim> found = new List<MenuItemEntryAnim>();
			Collect(transform, found);
			anims.AddRange(found);
		}
		else
		{
			List<MenuItemExitAnim> found = new List<MenuItemExitAnim>();
			Collect(transform, found);
			anims.AddRange(found);
		}
		foreach (MenuItemAnim anim in anims)
		{
			anim.Begin();
		}
		bool done = false;
		while (!done)
		{
			yield return null;
			if (run != miAnimRun || this == null)
			{
				yield break;
			}
			done = true;
			foreach (MenuItemAnim anim in anims)
			{
				if (anim != null && !anim.Step(Time.deltaTime))
				{
					done = false;
				}
			}
		}
		if (entry)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Exited;
			OnExitAnimationCompleted();
			if (onExitCompleteCallBack != null)
			{
				onExitCompleteCallBack();
			}
		}
	}

	static void Collect<T>(Transform t, List<T> list) where T : Component
	{
		T c = t.GetComponent<T>();
		if (c != null)
		{
			list.Add(c);
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), list);
		}
	}

	protected void Update()
	{
		if (itemManagerInteractionDisabled)
		{
			mbPressed = false;
			mPressedItem = null;
			return;
		}
		Vector3 pos = Input.mousePosition;
		GUIItem over = ItemAt(pos);
		if (Input.GetMouseButtonDown(0))
		{
			mbPressed = true;
			mPressedItem = over;
			mvPressPos = pos;
		}
		foreach (GUIItem item in Items)
		{
			GUIItemButton button = item as GUIItemButton;
			if (button != null)
			{
				bool held = mbPressed && Input.GetMouseButton(0) && item == mPressedItem;
				button.setLook(item != over ? 0 : (held ? 1 : 2));
			}
		}
		if (Input.GetMouseButtonUp(0) && mbPressed)
		{
			GUIItem pressed = mPressedItem;
			mbPressed = false;
			mPressedItem = null;
			if (!OnRelease(mvPressPos, pos) && pressed != null && pressed == over)
			{
				OnSelectedEvent(pressed);
			}
		}
		// A tap may have replaced this screen.
		if (!itemManagerInteractionDisabled)
		{
			checkUserButtonInput();
		}
	}

	/// <summary>
	/// The topmost active item under the screen point pos: buttons before other textures, textures
	/// before texts, then the greatest z.
	/// </summary>
	GUIItem ItemAt(Vector3 pos)
	{
		GUIItem best = null;
		int bestRank = -1;
		foreach (GUIItem item in Items)
		{
			if (item == null || !item.gameObject.activeInHierarchy || !item.HitTest(pos))
			{
				continue;
			}
			int rank = item is GUIItemButton ? 2 : (item.GetComponent<GUITexture>() != null ? 1 : 0);
			if (rank > bestRank || (rank == bestRank && item.transform.position.z > best.transform.position.z))
			{
				best = item;
				bestRank = rank;
			}
		}
		return best;
	}

	/// <summary>
	/// Called on every release with the press and release points; true when it used them (a
	/// drag), so no item is selected.
	/// </summary>
	protected virtual bool OnRelease(Vector3 pressPos, Vector3 releasePos)
	{
		return false;
	}

	/// <summary>
	/// Marks the button named itemName as the next tab (index 0, 1, ... in the order marked).
	/// </summary>
	public void setAsTabButton(string itemName)
	{
		if (mTabs == null)
		{
			mTabs = new List<GUIItemButton>();
		}
		foreach (GUIItem item in Items)
		{
			if (item.name == itemName && item is GUIItemButton)
			{
				mTabs.Add((GUIItemButton)item);
				return;
			}
		}
		Debug.Log(name + ": no tab button " + itemName);
	}

	/// <summary>
	/// Shows tab index selected (on) or normal.
	/// </summary>
	public void setTabButtonActive(int index, bool on)
	{
		if (mTabs == null || index < 0 || index >= mTabs.Count)
		{
			return;
		}
		mTabs[index].mbTabActive = false;
		mTabs[index].setLook(on ? 1 : 0);
		mTabs[index].mbTabActive = on;
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void checkUserButtonInput()
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}
}
