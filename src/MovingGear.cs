/*
 * Scrolls an obstacle left at the shared background speed. While the level is paused it stops both
 * the scroll and its optional child path tween. It destroys itself once it passes x = -18.
 */
using UnityEngine;
using DG.Tweening;

public class MovingGear : MonoBehaviour {
    private DOTweenPath tweenPath;
    private bool isMove = true;

    // Use this for initialization
    void Start()
    {
        if (transform.Find("Path") != null && transform.Find("Path").GetComponent<DOTweenPath>())
        {
            tweenPath = transform.Find("Path").GetComponent<DOTweenPath>();
        }
    }
    
    // Update is called once per frame
    void LateUpdate () {
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            // isMove records that this script paused the path, so DOPlay is only called to undo
            // its own pause.
            if (tweenPath != null && isMove)
            {
                tweenPath.DOPause();
                isMove = false;
            }
            return;
        }
        else
        {
            if (!isMove)
            {
                tweenPath.DOPlay();
                isMove = true;
            }
        }
        transform.position += GameData.bgSpeed * Time.deltaTime * Vector3.left;

        if (transform.position.x <= -18)
        {
            Destroy(gameObject);
        }
    }
}
