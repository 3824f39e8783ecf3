// Stand-in for the Curved World demo's runner scene manager: moves the runner pieces and
// destroys the ones handed back.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class Runner_SceneManager : MonoBehaviour
    {
        public static Runner_SceneManager get;
        public static Vector3 moveVector = new Vector3(0, 0, -1);
        public float speed = 1;

        void Awake() { get = this; }
        public void DestroyChunk(Runner_Chunk chunk) => Destroy(chunk.gameObject);
        public void DestroyCar(Runner_Car car) => Destroy(car.gameObject);
    }
}
