/*
 * One serialized row pairing an integer id with a num, both read and written through plain
 * properties.
 */
using UnityEngine;

[System.Serializable]
public class choujiang3Data {
	
	
	[SerializeField]
	private int id;
	
	[SerializeField]
	private int num;
	
	
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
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
