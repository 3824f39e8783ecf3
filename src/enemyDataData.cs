/*
 * One enemy row of serialized values: five integers (hp, attack, bodyhit, score, jinbidiaolv) and
 * one float, attackwait. Each private field carries SerializeField so Unity saves it, while other
 * code reads and writes it through a capitalised property of the same name.
 */
using UnityEngine;

[System.Serializable]
public class enemyDataData {
	
	
	[SerializeField]
	private int hp;
	
	[SerializeField]
	private int attack;
	
	[SerializeField]
	private int bodyhit;
	
	[SerializeField]
	private int score;
	
	[SerializeField]
	private int jinbidiaolv;
	
	[SerializeField]
	private float attackwait;
	
	
	public int Hp {
		get {
			return this.hp;
		}
		set {
			this.hp = value;
		}
	}
	
	public int Attack {
		get {
			return this.attack;
		}
		set {
			this.attack = value;
		}
	}
	
	public int Bodyhit {
		get {
			return this.bodyhit;
		}
		set {
			this.bodyhit = value;
		}
	}
	
	public int Score {
		get {
			return this.score;
		}
		set {
			this.score = value;
		}
	}
	
	public int Jinbidiaolv {
		get {
			return this.jinbidiaolv;
		}
		set {
			this.jinbidiaolv = value;
		}
	}
	
	public float Attackwait {
		get {
			return this.attackwait;
		}
		set {
			this.attackwait = value;
		}
	}
}
