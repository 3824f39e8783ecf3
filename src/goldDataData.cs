/*
 * A serialized row holding one integer, num, behind a plain property.
 */
using UnityEngine;

[System.Serializable]
public class goldDataData {
	
	
	[SerializeField]
	private int num;
	
	
	public int Num {
		get {
			return this.num;
		}
		set {
			this.num = value;
		}
	}
}
