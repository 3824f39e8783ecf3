/*
 * Spawns an example car at a random lane and distance, moves it each physics step along the
 * scene's shared movement vector, and hands it back to Runner_SceneManager once it falls below y =
 * -10.
 */
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    [AddComponentMenu("VacuumShaders/Curved World/Example/Runner/Car")]
    public class Runner_Car : MonoBehaviour
    {
        Rigidbody rigidBody;
        public float speed = 1;

        void Start ()
        {
            rigidBody = GetComponent<Rigidbody>();
            // The int overload of Random.Range is used for z, giving a whole number from 140 to
            // 239.
            transform.position = new Vector3(Random.Range(-3.5f, 3.5f), 1, Random.Range(140, 240));
            speed = Random.Range(2f, 6f);
        }
        

        void FixedUpdate ()
        {
            // Scene speed is multiplied by this car's own factor of 2 to 6.
            rigidBody.MovePosition(transform.position + Runner_SceneManager.moveVector * Runner_SceneManager.get.speed * Time.deltaTime  * speed);

            if(transform.position.y < -10)
            {
                Runner_SceneManager.get.DestroyCar(this);
            }
        }
    }
}
