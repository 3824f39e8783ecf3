/*
 * Launches the player toward a target point by solving the needed launch velocity from the target,
 * the flight time and gravity, and handing it to the player controller on trigger entry. When
 * targetTransform is set, Start and the editor gizmo pass both compute an ideal arc from the pad's
 * own position using G and sample it for a blue debug line. On entry the velocity is recomputed
 * from the player's actual position and the player's gravity, and the pad animation and a
 * 0.7-second effect are played.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class JumpBed : MonoBehaviour {
    private Animation m_animation;
    //跳台对玩家的作用力
    public Vector2 JumpForce;
    
    //是否是固定目标点跳台
    public bool IsFixedPath  {
        get;  set;
    }
    //目标点的Transform
    public Transform targetTransform;
    //达到目标点需要的时间
    public float time;
    //实际的跳台力度
    [HideInInspector]
    public Vector2 FixedJumpForce;
    
    //重力
    public float G = 20.0F;

    //Effect
    public GameObject eff;



    void Start() {
        m_animation = this.gameObject.GetComponent<Animation>();
        
        if (targetTransform != null) {
            IsFixedPath = true;
            targetPos = targetTransform.position;
            calcIdealSpeed();
            sampleDrawPoint();
        }
    }
    //绘制辅助线 Debug Mode
    private Vector3[] samplePoint;      
    private Vector3 targetPos;

    void OnDrawGizmos() {
        if (!IsFixedPath && targetTransform != null) {
            IsFixedPath = true;
            targetPos = targetTransform.position;
            calcIdealSpeed();
            sampleDrawPoint();
        }
        if (IsFixedPath) {
            Gizmos.color = Color.blue;
            for (int i = 0; i < samplePoint.Length - 1; i++) {
                Gizmos.DrawLine(samplePoint[i], samplePoint[i + 1]);
            }
        }
    }


    void Update() {

    }


    void OnTriggerEnter(Collider collider) {
        Bear0Controller bc = collider.gameObject.GetComponent<Bear0Controller>();
        if (!bc) return;    //如果不是玩家 返回

        //修正目标跳力
        float posX = collider.transform.position.x;
        float posY = collider.transform.position.y;
        float targetX = targetPos.x;
        float targetY = targetPos.y;
        // Solves x = vx·t and y = vy·t − g·t²/2 for arrival at t = time, giving vx = dx/time and
        // vy = dy/time + g·time/2. Example: dx = 10, dy = 5, time = 1 and gravity 20 give (10,
        // 15), and 15 − 10 = 5 reaches the target height. time must be nonzero.
        FixedJumpForce.x = (targetX - posX) / time;
        float gravity = GameManager.CurPigController.gravity;
        FixedJumpForce.y = (targetY - posY) / time - time * -gravity / 2.0F;

        bc.OnEnterJumpBed(this);

        if (m_animation != null) {
            m_animation.Play();

        }
        StartCoroutine(setEff());


    }


    //修改特效显示时间
    IEnumerator setEff() {
        
        if (eff != null) {
            eff.SetActive(true);
        }
        yield return new WaitForSeconds(0.7f);
        if (eff != null) {
            eff.SetActive(false);
        }
    }

    void calcIdealSpeed() {
        float posX = transform.position.x;
        float posY = transform.position.y;
        float targetX = targetPos.x;
        float targetY = targetPos.y;
        FixedJumpForce.x = (targetX - posX) / time;
        float g = this.G;
        FixedJumpForce.y = (targetY - posY) / time - time * -g / 2.0F;
    }

    //获取理想点
    void sampleDrawPoint() {
        // Eleven points: indices 0–9 sample the arc at 0, 0.1·time … 0.9·time, and the last one is
        // the target itself, so the line ends exactly on it.
        samplePoint = new Vector3[11];
        for (int i = 0; i < 10; i++) {
            Vector3 point = new Vector2();
            float t = time * i * 0.1f;
            float g = this.G;
            point.x = transform.position.x + FixedJumpForce.x * t;
            point.y = transform.position.y + FixedJumpForce.y * t - 0.5f * g * t * t;
            point.z = 0;
            samplePoint[i] = point;
        }
        samplePoint[10] = targetPos;
    }

    void calcRealSpeed(Collider collider) {
        float posX = collider.transform.position.x;
        float posY = collider.transform.position.y;
        float targetX = targetPos.x;
        float targetY = targetPos.y;
        FixedJumpForce.x = (targetX - posX) / time;
        float gravity = GameManager.CurPigController.gravity;
        FixedJumpForce.y = (targetY - posY) / time - time * -gravity / 2.0F;
    }
}
