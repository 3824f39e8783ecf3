/*
 * A hero row: a name, three integer arrays (hp, att, upprice), two floats (hpmax, attmax) and two
 * info strings. The arrays start empty rather than null, so a row built in code reports Length 0
 * until it is filled. A setter can still store null, and the strings have no starting value.
 */
using UnityEngine;

[System.Serializable]
public class heroDataData {
	
	
	[SerializeField]
	private string name;
	
	[SerializeField]
	private int[] hp = new int[0];
	
	[SerializeField]
	private int[] att = new int[0];
	
	[SerializeField]
	private int[] upprice = new int[0];
	
	[SerializeField]
	private float hpmax;
	
	[SerializeField]
	private float attmax;
	
	[SerializeField]
	private string info1;
	
	[SerializeField]
	private string info2;
	
	
	public string Name {
		get {
			return this.name;
		}
		set {
			this.name = value;
		}
	}
	
	public int[] Hp {
		get {
			return this.hp;
		}
		set {
			this.hp = value;
		}
	}
	
	public int[] Att {
		get {
			return this.att;
		}
		set {
			this.att = value;
		}
	}
	
	public int[] Upprice {
		get {
			return this.upprice;
		}
		set {
			this.upprice = value;
		}
	}
	
	public float Hpmax {
		get {
			return this.hpmax;
		}
		set {
			this.hpmax = value;
		}
	}
	
	public float Attmax {
		get {
			return this.attmax;
		}
		set {
			this.attmax = value;
		}
	}
	
	public string Info1 {
		get {
			return this.info1;
		}
		set {
			this.info1 = value;
		}
	}
	
	public string Info2 {
		get {
			return this.info2;
		}
		set {
			this.info2 = value;
		}
	}
}
