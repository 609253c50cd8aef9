/*
 * Stores cash in CryptoPlayerPrefs under "Cash" and shows "$" plus the amount on the label of the
 * most recently awakened instance, held in inst. Every change goes through SetCash, so the label
 * refreshes. Without an instance the value is still stored. SpawnTextToCash makes a floating "$"
 * label that MoveToPosition sends toward the cash label.
 */
using UnityEngine;

public class UpdateCash : MonoBehaviour 
{
	public static UpdateCash inst;
	public UILabel label;
	public GameObject floatingTextPref;
	
	void Awake()
	{
		inst = this;
		if(label == null) label = GetComponent<UILabel>();
	}
	
	void Start()
	{
		Refresh();
	}
	
	public static int GetCash()
	{
		return CryptoPlayerPrefs.GetInt("Cash");
	}
	
	public static void SetCash(int n)
	{
		CryptoPlayerPrefs.SetInt("Cash", n);
		Refresh();
	}
	
	public static void AddCash(int n)
	{
		SetCash(GetCash() + n);
	}
	
	public static void Purchase(int price)
	{
		SetCash(GetCash() - price);
	}
	
	static void Refresh()
	{
		if(inst != null && inst.label != null) inst.label.text = "$" + GetCash();
	}
	
	public static void SpawnTextToCash(string text, Vector3 position)
	{
		if(inst == null || inst.floatingTextPref == null) return;
		GameObject go = (GameObject)Instantiate(inst.floatingTextPref, position, Quaternion.identity);
		go.SetActive(true);
		UILabel l = go.GetComponent<UILabel>();
		if(l != null) l.text = "$" + text;
		MoveToPosition m = go.GetComponent<MoveToPosition>();
		if(m != null) m.endPoint = inst.transform;
	}
}
