/*
 * Scrolls a track piece each frame along the scene's shared movement vector at the scene speed,
 * and hands it to Runner_SceneManager once its z drops below -100.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Move Element")]
    public class Runner_Chunk : MonoBehaviour
    {
        void Update()
        {
            // Translate uses the object's local axes by default.
            transform.Translate(Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime);
            
        }

        void FixedUpdate()
        {
            if (transform.position.z < -100)
            {
                Runner_SceneManager.get.DestroyChunk( this );
            }
        }
    }
}
