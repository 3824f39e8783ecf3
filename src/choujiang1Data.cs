/*
 * A serializable row with an id and two int arrays exposed through properties; both arrays start
 * empty rather than null, though the setters accept any value, including null.
 */
using UnityEngine;

[System.Serializable]
public class choujiang1Data {
	
	
	[SerializeField]
	private int id;
	
	[SerializeField]
	private int[] num1 = new int[0];
	
	[SerializeField]
	private int[] num2 = new int[0];
	
	
	public int Id {
		get {
			return this.id;
		}
		set {
			this.id = value;
		}
	}
	
	public int[] Num1 {
		get {
			return this.num1;
		}
		set {
			this.num1 = value;
		}
	}
	
	public int[] Num2 {
		get {
			return this.num2;
		}
		set {
			this.num2 = value;
		}
	}
}
