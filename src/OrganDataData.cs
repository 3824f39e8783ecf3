/*
 * A serializable row with an id and an att value, each stored in a private serialized field and
 * exposed through plain get/set properties.
 */
using UnityEngine;

[System.Serializable]
public class OrganDataData {
	
	
	[SerializeField]
	private int id;
	
	[SerializeField]
	private int att;
	
	
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
	
	public int Att {
		get {
			return this.att;
		}
		set {
			this.att = value;
		}
	}
}
