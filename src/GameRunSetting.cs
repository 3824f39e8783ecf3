/*
 * Holds static per-run statistics for the level: the map id, counters, a boss-dead flag and a
 * movement-stop flag. Each counter that grows by an event also reports that increment to the HUD
 * through GameHUDControl.Instance.setMubiao, using its own category code. Callers read the totals
 * back through the matching getters. reset clears everything except the movement-stop flag.
 */
using UnityEngine;

public class GameRunSetting : object {
	private static int mapId;
	private static int num_killEnemy;
	private static int num_Score;
	private static 	int num_BangBangTang;
	private static int num_XianJingHit;
	private static int num_findWeiZhiQuYu;
	private static int num_pigDie;
	private static bool bossDead;
	private static int num_EnemySummon = 0;
	private static bool bool_PigMoveStop;

	/// <summary>
	/// bool_PigMoveStop is not cleared here, so it carries over between runs until setPigMoveStop
	/// is called.
	/// </summary>
	public static void reset(){
		num_EnemySummon = 0;
		mapId = 0;
		num_killEnemy = 0;
		num_Score = 0;
		num_BangBangTang = 0;
		num_XianJingHit = 0;
		num_findWeiZhiQuYu = 0;
		num_pigDie = 0;
		bossDead = false;
	}

	public static void setMapID(int id){
		mapId = id;
	}
	public static int getMapId(){
		return mapId;
	}
	/// <summary>
	/// Sets the number enemy summon.
	/// </summary>
	/// <param name="addNum">Add number.</param>
	public static void setNum_enemySummon(int addNum){
		// Adds addNum to the total instead of replacing it, so a negative value lowers the count.
		num_EnemySummon += addNum;
	}
	/// <summary>
	/// Gets the number enemy summon.
	/// </summary>
	/// <returns>The number enemy summon.</returns>
	public static int getNum_enemySummon(){
		return num_EnemySummon;
	}
	/// <summary>
	/// Sets the number kill enemy.
	/// </summary>
	public static void setAddNum_killEnemy(){
		num_killEnemy ++;
		// The HUD receives the increment of 1, not the new total.
		GameHUDControl.Instance.setMubiao (1, 1);
	}
	public static int getNum_killEnemy(){
		return num_killEnemy;
	}
	public static void setNum_Score(int score){
		// Accumulates, and the HUD receives only the increment. For example, scores 10 and then 5
		// give a total of 15, with 10 and then 5 sent to setMubiao.
		num_Score += score;
		GameHUDControl.Instance.setMubiao (2, score);
	}
	public static int getNum_Score(){
		return num_Score;
	}

	public static void setNum_BangBangTang(){
		num_BangBangTang ++;
		GameHUDControl.Instance.setMubiao (7, 1);
	}
	public static int getNum_BangBangTang(){
		return num_BangBangTang;
	}

	public static void setNum_XianJingHit(){
		num_XianJingHit ++;
		GameHUDControl.Instance.setMubiao (3, 1);
	}
	public static int getNum_XianJingHit(){
		return num_XianJingHit;
	}
	public static void setNum_findWeiZhiQuYu(){
		num_findWeiZhiQuYu ++ ;
		GameHUDControl.Instance.setMubiao (4, 1);
	}
	public static int getNum_findWeiZhiQuYu(){
		return num_findWeiZhiQuYu;
	}
	public static void setNum_pigDie(){
		num_pigDie++;
		GameHUDControl.Instance.setMubiao (6, 1);
	}
	public static int getNum_pigDie(){
		return num_pigDie;
	}
	public static void setPigMoveStop(bool isStop){
		bool_PigMoveStop = isStop;
	}
	public static bool getPigMoveStop(){
		return bool_PigMoveStop;
	}
	public static void setBossDead(bool isBossDead){
		bossDead = isBossDead;
	}
	public static bool getBossDead(){
		return bossDead;
	}
}
