/*
 * Destroys its own GameObject once a coroutine started in Start has waited the given number of
 * seconds.
 */
using System.Xml.Serialization;

using UnityEngine;
using System.Collections;

    public class DestroyAfterSeconds : MonoBehaviour {

        public float seconds = 0;

        void Start () {
            StartCoroutine (destroyer());
        }

        IEnumerator destroyer () {
            yield return new WaitForSeconds (seconds);
            Destroy(gameObject);
        }
}
