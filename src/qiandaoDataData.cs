/*
 * A serialized row of two integers, type and num, each behind a plain get/set property.
 */
using UnityEngine;

[System.Serializable]
public class qiandaoDataData {
	
	
	[SerializeField]
	private int type;
	
	[SerializeField]
	private int num;
	
	
	public int Type {
		get {
			return this.type;
		}
		set {
			this.type = value;
		}
	}
	
	public int Num {
		get {
			return this.num;
		}
		set {
			this.num = value;
		}
	}
}
