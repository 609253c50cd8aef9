// Stand-in for the NGUI plugin: widgets, tween, table and the inventory example.
using UnityEngine;
using System.Collections.Generic;

public class UILabel : MonoBehaviour { public string text; }

public class UISprite : MonoBehaviour { public float alpha = 1; }

/// <summary>
/// Unlike NGUI's UITable, which sizes cells from the children's bounds and supports columns and
/// padding, this class stacks active children in one column at a fixed cellHeight.
/// </summary>
public class UITable : MonoBehaviour
{
	public bool repositionNow;
	public float cellHeight = 100;

	void Update()
	{
		if(!repositionNow) return;
		repositionNow = false;
		int n = 0;
		for(int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if(t.gameObject.activeSelf) t.localPosition = new Vector3(0, -n++ * cellHeight, 0);
		}
	}
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 from, to;
	public float duration = 1;
	float f;
	bool fwd = true;

	public void Play(bool forward)
	{
		fwd = forward;
		f = 0;
		enabled = true;
	}

	void Update()
	{
		f = duration > 0 ? System.Math.Min(1, f + Time.deltaTime / duration) : 1;
		transform.localPosition = fwd ? Vector3.Lerp(from, to, f) : Vector3.Lerp(to, from, f);
		if(f >= 1) enabled = false;
	}
}

public static class NGUITools
{
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> live = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { live.Add(this); }
	void OnDisable() { live.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach(InvDatabase db in live)
			if(db.items != null)
				foreach(InvBaseItem it in db.items)
					if(it != null && it.id == id) return it;
		return null;
	}
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public int id;
	public Quality quality;
	public int itemLevel;
	public InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] items = new InvGameItem[8];

	public InvGameItem Equip(InvGameItem item)
	{
		if(item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		int s = (int)item.baseItem.slot;
		InvGameItem old = items[s];
		items[s] = item;
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }
}
