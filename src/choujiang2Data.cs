/*
 * A serializable row with only an id, stored in a private serialized field.
 */
using UnityEngine;

[System.Serializable]
public class choujiang2Data {
	
	
	[SerializeField]
	private int id;
	
	
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
}
