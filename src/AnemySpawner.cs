/*
 * Spawns a randomly chosen enemy prefab at this object's position, using the prefab's own
 * rotation, every 1.5 to 2.5 seconds while it exists; anemys must not be empty.
 */
using UnityEngine;
using System.Collections;

public class AnemySpawner : MonoBehaviour {

    public Transform[] anemys;

    private int n;

    // Use this for initialization
    void Start () {

        n = anemys.Length;

        StartCoroutine(Spawn());
    }



    IEnumerator Spawn()
    {
        while (true)
        {
            int index = Random.Range(0, n);

            Instantiate(anemys[index], this.transform.position, anemys[index].rotation);

            yield return new WaitForSeconds(Random.Range(1.5f,2.5f));

        }

    }


}
