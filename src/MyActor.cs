/*
 * Holds the state shared by actors (facing, buff timer, hp and the trailing-bar drain speed) and
 * declares empty virtual hooks for damage, facing and setup that subclasses override. A static
 * atcEvent lets any actor broadcast an attack to every subscriber.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MyActor : MonoBehaviour
{
    public enum AttackType
    {
        Bear = 0,
        Box = 1,
        Ememy = 2
    }

    public delegate void atcDelegate(int bearAtk, float dis, Vector2 attPower, bool isDir);

    public enum enemyType
    {
        Ordinary = 0,
        Elite = 1,
        Boss = 2
    }
    [HideInInspector]
    public Material m_material;
    public int dir;
    [HideInInspector]
    public float buffTime;
    public ParticleSystem attckAllScreen;
    public ParticleSystem supperStartEffect;
    public ParticleSystem supperEffect;
    public ParticleSystem hpEfect;
    public GameObject[] attackEffect;
    [HideInInspector]
    public bool isScriptControl;
    [HideInInspector]
    public int scriptState;
    public bool isClone;

    /// <summary>
    /// Per-frame drop of the trailing HP bar: draining a full bar from 1 to 0 takes 63 frames (1 /
    /// 0.016 = 62.5).
    /// </summary>
    protected float hpDownSpeed = 0.016f;
    public int hp = 10;
    public float hpMax = 10f;

    /// <summary>
    /// Static, so all actors share one set of subscribers, and resetAtcEvent clears every one of
    /// them.
    /// </summary>
    public static event atcDelegate atcEvent;

    public virtual void UnderAttack(int damage, AttackType type) { }
    public virtual void Initlization()
    {
        this.tag = "Player";
        this.gameObject.layer = TagLayerManager.Layer_Player;
    }

    public virtual void UnderAttackBySkill() { }
    public virtual void UnderAttack(int bearAtk, float dis, Vector2 attPower, bool isDir) { }

    public virtual void UnderAtcByPetSkill() { }
    public virtual void UnderAttackBySkill(int damage) { }
    public virtual void setDir(int value) { }
    public virtual void Rest() { }

    public virtual void InitFunc()
    {

    }

    public void resetAtcEvent()
    {
        atcEvent = null;
    }
    public void raiseAtcEvent(int atcDamage, float attackdis, Vector2 attPower, bool isDir)
    {
        if (MyActor.atcEvent != null)
        {
            MyActor.atcEvent(atcDamage, attackdis, attPower, isDir);
        }
    }

    public void showAttNum(int damage)
    {
    }
}
