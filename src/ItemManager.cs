/*
 * Every 10 to 14 whole seconds, spawns a random item from the first five of listItem at x 7, with
 * y between -1.9 and 1.9.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : MonoBehaviour {

    [SerializeField]
    GameObject[] listItem;
    [SerializeField]
    float delayTimeInstance;


	// Use this for initialization
	void Start () {
        StartCoroutine(delayInstanceItem());	
	}

    void InstanceItem()
    {
        float valueY = 0f;
        valueY = Random.Range(-1.9f, 1.9f);
        int idItem = Random.Range(0, 5);
        SmartPool.Spawn(listItem[idItem], new Vector2(7f, valueY), Quaternion.identity);    
        // Each spawn starts the next wait, so the chain runs for as long as this object lives.
        StartCoroutine(delayInstanceItem());
    }

    IEnumerator delayInstanceItem()
    {
        yield return new WaitForSeconds(Random.Range(10, 15));
        InstanceItem();
    }
}
