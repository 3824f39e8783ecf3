/*
 * Keeps level objects active only near the camera and drives a four-layer parallax background.
 * Awake builds empty near and far lists and hands this instance to delegateIniSceneItemEvent
 * subscribers, who can fill the lists through the internal properties. It then anchors the
 * background layers. Update re-runs refreshItem about once a second and moves the layers every
 * frame. OnDrawGizmos draws each layer's coverage box in the editor. cameraController must be
 * assigned before Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemSceneController : MonoBehaviour
{

    /// <summary>
    /// Signature for delegateIniSceneItemEvent subscribers, which are called from Awake with the
    /// new controller.
    /// </summary>
    public delegate void delegateIniSceneItem(ItemSceneController itemSceneController);

    private bool isInit = false;
    public GameObject birthOfPlace;
    public GameObject m_cameraLeftPoint;
    public GameObject m_cameraRightPoint;

    /// <summary>
    /// Near items are culled against the camera and far items against the world origin. Null
    /// entries are skipped, never removed.
    /// </summary>
    private List<GameObject> m_sceneNearItemList, m_sceneFarItemList;
    private float diantce, timeCount;
    private Vector2 point1, point2;
    private int m_nearItemListCount, m_farItemListCount;
    public GameObject tengwanParent;
    public GameObject DiaohuanParent;
    public GameObject hauganParent;
    public Transform m_shouJiParent;
    public GameObject jiguanParent;
    public Transform enemyParent;
    /// <summary>
    /// Seconds since the last refreshItem. It is reset to zero rather than reduced by one, so a
    /// frame ending at 1.02 s drops the extra 0.02 s.
    /// </summary>
    float timer = 0;

    internal List<GameObject> SceneNearitemList
    {
        get { return m_sceneNearItemList; }
        set { m_sceneNearItemList = value; }
    }

    internal List<GameObject> SceneFarItemListMemory
    {
        get { return m_sceneFarItemList; }
        set { m_sceneFarItemList = value; }
    }

    public static ItemSceneController Instance = null;

    public static event delegateIniSceneItem delegateIniSceneItemEvent;

    void OnEnable()
    {
        // The last enabled instance becomes Instance; OnDestroy clears it only if no other instance
        // took over.
        Instance = this;
        Debug.Log("ItemSceneController  注册");
    }

    Vector3 camera3DVector3;
    Transform camera3DTransform;
    public BearCameraController cameraController;
    void Awake()
    {
        isFollow = false;
        Debug.Log("ItemSceneController  初始化");
        m_sceneNearItemList = new List<GameObject>();
        m_sceneFarItemList = new List<GameObject>();
        isInit = true;

        camera3DTransform = cameraController.transform;
        // The lists are still empty here, so this call changes nothing. Items added by the event
        // subscribers below wait for the first timed refresh in Update, about one second later.
        refreshItem();
        if (delegateIniSceneItemEvent != null)
        {
            delegateIniSceneItemEvent(this);
        }

        camera3DVector3 = Vector3.zero;

        // backPoint[0] decides for all four layers: when it is set, indices 1 to 3 are read too
        // and must also be assigned.
        if (backPoint[0])
        {
            lastBackPos1 = backPoint[0].transform.position;
            lastBackPos2 = backPoint[1].transform.position;
            lastBackPos3 = backPoint[2].transform.position;
            lastBackPos4 = backPoint[3].transform.position;
        }

        // InitBackPos captures these anchors again and snaps the layers to their camera-relative
        // targets, so RunBackGrounContr starts from a settled position.
        InitBackPos();
        // Overwrites any Inspector value of endPos on every Awake.
        endPos.Set(-1.33f,0.78f,-5);
    }

    void Initlization()
    {
    }

    void Update()
    {
        if (!isInit)
        {
            return;
        }

        timer += Time.deltaTime;

        if (timer >= 1)
        {
            timer = 0;
            refreshItem();
        }

        RunBackGrounContr();

    }

    void FixedUpdate()
    {
      
    }

    public void refreshItem()
    {

        // The count is read once. Each live item is made active within 35 units of the camera in
        // the XY plane, with depth ignored. Example: with the camera at (0,0), an item at (30,20)
        // is about 36.06 away, so it is deactivated.
        m_nearItemListCount = m_sceneNearItemList.Count;
        for (int i = 0; i < m_nearItemListCount; i++)
        {
            if (m_sceneNearItemList[i] == null)
            {
                continue;
            }
            point1 = new Vector2(camera3DTransform.position.x, camera3DTransform.position.y);
            point2 = new Vector2(m_sceneNearItemList[i].transform.position.x, m_sceneNearItemList[i].transform.position.y);
            diantce = Vector2.Distance(point1, point2);
            if (diantce < 35)
            {
                m_sceneNearItemList[i].SetActive(true);
            }
            else
            {
                m_sceneNearItemList[i].SetActive(false);
            }
        }

        m_farItemListCount = m_sceneFarItemList.Count;
        // Far items are measured from the world origin, not the camera, with a 70 unit radius.
        for (int i = 0; i < m_farItemListCount; i++)
        {
            if (m_sceneFarItemList[i] == null)
            {
                continue;
            }
            point1 = new Vector2(0, 0);
            point2 = new Vector2(m_sceneFarItemList[i].transform.position.x, m_sceneFarItemList[i].transform.position.y);
            diantce = Vector2.Distance(point1, point2);
            // Example: an item at (50,50) is about 70.7 from the origin and is deactivated, while
            // one at (49,49) is about 69.3 away and stays active.
            if (diantce < 70)
            {
                m_sceneFarItemList[i].SetActive(true);
            }
            else
            {
                m_sceneFarItemList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Collects near-list items tagged Enemy, then keeps those within 15 units of the world origin
    /// in 3D, because player stays Vector3.zero. Returns a new list, which is empty when none
    /// qualify.
    /// </summary>
    public List<GameObject> getEnemysInScreen()
    {
        List<GameObject> returnList = new List<GameObject>();
        List<GameObject> enimyList = new List<GameObject>();
        Vector3 player = Vector3.zero;
        float camDis = 0;
        for (int i = 0; i < m_sceneNearItemList.Count; i++)
        {
            if (m_sceneNearItemList[i] == null)
            {
                continue;
            }
            if (m_sceneNearItemList[i].CompareTag("Enemy"))
            {
                enimyList.Add(m_sceneNearItemList[i]);
            }
        }

        for (int i = 0; i < enimyList.Count; i++)
        {
            if (enimyList[i] == null)
            {
                continue;
            }
            camDis = Vector3.Distance(enimyList[i].transform.position, player);
            if (camDis < 15)
            {
                returnList.Add(enimyList[i]);
            }
        }
        return returnList;
    }

    public List<GameObject> getGoldInScreen()
    {
        return null;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void OnDisble()
    {

    }

    public void setEnemyAllDie()
    {

    }

    #region ItemBackGrounContr
    [HideInInspector]
    public bool isFollow;
    /// <summary>
    /// The camera position that parallax offsets are measured from: Left's x and Down's y at depth
    /// cameraPosZ, set by InitBackPos.
    /// </summary>
    Vector3 lastCamPos;
    bool isFirstFrame;
    /// <summary>
    /// The lastBackPos values are anchors captured once by InitBackPos. The tarBackPos values are
    /// rebuilt from them every frame, so offsets never accumulate.
    /// </summary>
    Vector3 lastBackPos1, tarBackPos1;
    Vector3 lastBackPos2, tarBackPos2;
    Vector3 lastBackPos3, tarBackPos3;
    Vector3 lastBackPos4, tarBackPos4;
    /// <summary>
    /// Overwritten with 9999 at the start of every RunBackGrounContr call.
    /// </summary>
    public float SmoothSpeed1 = 50;
    public float starTransSize = 0.3f;

    /// <summary>
    /// Per-layer parallax factors for x and y: target = anchor + (camera - lastCamPos) * factor. A
    /// factor of 1 keeps the layer moving with the camera, while 0 leaves it at its anchor.
    /// </summary>
    public Vector2[] offse = new Vector2[4];
    public Transform Left, Right, Up, Down;
    public Transform[] backPoint = new Transform[4];
    float forwardDis, UpDis;
    Vector3[] backPosX1 = new Vector3[4];
    Vector3[] backPosX2 = new Vector3[4];
    Vector3[] backPosY1 = new Vector3[4];
    Vector3[] backPosY2 = new Vector3[4];
    float SetAngle = 25;
    float SetAngle2 = 20;
    /// <summary>
    /// Fixed camera depth used for lastCamPos and the gizmo boxes; the real camera's z is not read.
    /// </summary>
    float cameraPosZ = -25.5f;
    /// <summary>
    /// Each layer starts from its own point's position, offset by how far the camera has
    /// moved from the Left/Down corner.
    /// </summary>
    internal void InitBackPos()
    {

        isFirstFrame = true;
        if (backPoint[0])
        {

            if (Left == null || Right == null || Up == null || Down == null)
            {
                Debug.LogError("场景中的背景功能的 区域点没挂");
                return;
            }
            // Hides the four bound markers at play time. Each one needs a MeshRenderer, otherwise
            // GetComponent returns null and this line throws.
            Left.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Right.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Up.gameObject.GetComponent<MeshRenderer>().enabled = false;
            Down.gameObject.GetComponent<MeshRenderer>().enabled = false;

            lastCamPos.Set(Left.position.x, Down.position.y, cameraPosZ);


            Debug.Log(cameraController.transform.position.x + "////////////" + lastBackPos1.x);


            lastBackPos1 = backPoint[0].transform.position;
            lastBackPos2 = backPoint[1].transform.position;
            lastBackPos3 = backPoint[2].transform.position;
            lastBackPos4 = backPoint[3].transform.position;


            // Example: with camera x 10, Left x 0, offse[0].x 0.5 and anchor x 3, the target x is
            // 10 * 0.5 + 3 = 8. Each layer keeps its own z.
            tarBackPos1.Set((cameraController.transform.position.x - lastCamPos.x) * offse[0].x + lastBackPos1.x, (cameraController.transform.position.y - lastCamPos.y) * offse[0].y + lastBackPos1.y, backPoint[0].transform.position.z);
            tarBackPos2.Set((cameraController.transform.position.x - lastCamPos.x) * offse[1].x + lastBackPos2.x, (cameraController.transform.position.y - lastCamPos.y) * offse[1].y + lastBackPos2.y, backPoint[1].transform.position.z);
            tarBackPos3.Set((cameraController.transform.position.x - lastCamPos.x) * offse[2].x + lastBackPos3.x, (cameraController.transform.position.y - lastCamPos.y) * offse[2].y + lastBackPos3.y, backPoint[2].transform.position.z);
            tarBackPos4.Set((cameraController.transform.position.x - lastCamPos.x) * offse[3].x + lastBackPos4.x, (cameraController.transform.position.y - lastCamPos.y) * offse[3].y + lastBackPos4.y, backPoint[3].transform.position.z);
            backPoint[0].transform.position = tarBackPos1;
            backPoint[1].transform.position = tarBackPos2;
            backPoint[2].transform.position = tarBackPos3;
            backPoint[3].transform.position = tarBackPos4;


        }
    }

    public void RunBackGrounContr()
    {

        // At 9999 units per second, MoveTowards covers about 166 units in a 60 fps frame, so the
        // layers effectively snap to their targets each frame.
        SmoothSpeed1 = 9999;

        if (Left == null || Right == null)
        {
            return;
        }

        if (backPoint[0])
        {

            tarBackPos1.Set((cameraController.transform.position.x - lastCamPos.x) * offse[0].x + lastBackPos1.x, (cameraController.transform.position.y - lastCamPos.y) * offse[0].y + lastBackPos1.y, backPoint[0].transform.position.z);
            tarBackPos2.Set((cameraController.transform.position.x - lastCamPos.x) * offse[1].x + lastBackPos2.x, (cameraController.transform.position.y - lastCamPos.y) * offse[1].y + lastBackPos2.y, backPoint[1].transform.position.z);
            tarBackPos3.Set((cameraController.transform.position.x - lastCamPos.x) * offse[2].x + lastBackPos3.x, (cameraController.transform.position.y - lastCamPos.y) * offse[2].y + lastBackPos3.y, backPoint[2].transform.position.z);
            tarBackPos4.Set((cameraController.transform.position.x - lastCamPos.x) * offse[3].x + lastBackPos4.x, (cameraController.transform.position.y - lastCamPos.y) * offse[3].y + lastBackPos4.y, backPoint[3].transform.position.z);
            backPoint[0].transform.position = Vector3.MoveTowards(backPoint[0].transform.position, tarBackPos1, Time.deltaTime * SmoothSpeed1);
            backPoint[1].transform.position = Vector3.MoveTowards(backPoint[1].transform.position, tarBackPos2, Time.deltaTime * SmoothSpeed1);
            backPoint[2].transform.position = Vector3.MoveTowards(backPoint[2].transform.position, tarBackPos3, Time.deltaTime * SmoothSpeed1);
            backPoint[3].transform.position = Vector3.MoveTowards(backPoint[3].transform.position, tarBackPos4, Time.deltaTime * SmoothSpeed1);
            isFirstFrame = false;
        }
    }


    /// <summary>
    /// Editor preview. Blue spheres mark the bounds, then each layer gets a box (red, green, yellow
    /// and black for indices 0 to 3) showing the area SetBox computes for it.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        if (Left)
            Gizmos.DrawWireSphere(Left.position, starTransSize);
        if (Right)
            Gizmos.DrawWireSphere(Right.position, starTransSize);
        if (Left == null || Right == null || Up == null || Down == null)
        {
            return;
        }
        Gizmos.DrawWireSphere(Up.position, starTransSize);
        Gizmos.DrawWireSphere(Down.position, starTransSize);
        forwardDis = Right.position.x - Left.position.x;
        UpDis = Mathf.Abs(Down.position.y - Up.position.y);
        Gizmos.color = Color.red;
        if (backPoint.Length >= 1)
        {
            SetBox(0);
        }
        Gizmos.color = Color.green;
        if (backPoint.Length >= 2)
        {
            SetBox(1);
        }
        Gizmos.color = Color.yellow;
        if (backPoint.Length >= 3)
        {
            SetBox(2);
        }
        Gizmos.color = Color.black;
        if (backPoint.Length >= 4)
        {
            SetBox(3);
        }
    }

    /// <summary>
    /// Returns tan(angle) * Z with the angle in degrees, i.e. the half-width seen at distance Z.
    /// Example: 45 degrees at Z 10 gives 10.
    /// </summary>
    float GetX(float angle, float Z)
    {
        return Mathf.Tan(angle * Mathf.PI / 180) * Z;
    }

    public Vector3 endPos = new Vector3(4f,2f,-10);
    public Vector3 endRotation = new Vector3(0,-20,0);
    /// <summary>
    /// The horizontal extent runs from Left.x minus a margin to Left.x + forwardDis * (1 - offse.x)
    /// plus the same margin. The margin uses 32 + |endRotation.y| degrees (52 by default) at the
    /// layer's distance from cameraPosZ. For example, a layer at z 0 is 25.5 away, so the margin is
    /// about 32.6, and forwardDis 100 with offse.x 0.5 spans 50 between margins. The vertical
    /// extent works the same way with 17.5 degrees and UpDis.
    /// </summary>
    void SetBox(int index)
    {
        if (backPoint[index] == null)
        {
            return;
        }
        SetAngle = 32f;
        SetAngle2 = 17.5f;

        backPosX1[index].Set(Left.position.x - GetX(SetAngle + Mathf.Abs(endRotation.y), Mathf.Abs(cameraPosZ - backPoint[index].position.z)), 0, backPoint[index].position.z);
        backPosX2[index].Set(Left.position.x + forwardDis * (1 - offse[index].x) + GetX(SetAngle + Mathf.Abs(endRotation.y), Mathf.Abs(cameraPosZ - backPoint[index].position.z)), 0, backPoint[index].position.z);
        backPosY1[index].Set(0, Down.position.y - GetX(SetAngle2, Mathf.Abs(cameraPosZ - backPoint[index].position.z)), backPoint[index].position.z);
        backPosY2[index].Set(0, Down.position.y + UpDis * (1 - offse[index].y) + GetX(SetAngle2, Mathf.Abs(cameraPosZ - backPoint[index].position.z)), backPoint[index].position.z);
        // Each box is centred at its lower-left corner plus half its size, and has a fixed depth
        // of 1.
        Gizmos.DrawWireCube(new Vector3(backPosX1[index].x + Mathf.Abs((backPosX2[index].x - backPosX1[index].x) / 2), backPosY1[index].y + Mathf.Abs((backPosY2[index].y - backPosY1[index].y) / 2), backPoint[index].position.z), new Vector3(Mathf.Abs(backPosX2[index].x - backPosX1[index].x), Mathf.Abs(backPosY2[index].y - backPosY1[index].y), 1));
    }

    /// <summary>
    /// Screen.width and Screen.height are ints, so the division is integer and truncates before
    /// conversion to float. For example, 1920 * 30 / 1080 gives 53, not 53.33.
    /// </summary>
    float GetScreenAngle(int Angle)
    {
        return Screen.width * Angle / Screen.height;
    }
    #endregion
}
