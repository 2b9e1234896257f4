/*
 * A pickup that drifts left at speed units per second until lifeTime runs out, then returns to
 * SmartPool. Touching an object tagged "maincharacter" posts a sound and OnPickItem with idItem,
 * adds valueItemCoin coins for item 3, and despawns it.
 */
using UnityEngine;
using Observer;

public class ItemController : MonoBehaviour {
    [SerializeField]
    int idItem;
    [SerializeField]
    float speed;
    [SerializeField]
    float lifeTime;
    [SerializeField]
    float lifeTimeMax;
    [SerializeField]
    int valueItemCoin;

    ItemController itemController;
    InforSound inforSound = new InforSound();
    void Awake()
    {
        itemController = gameObject.GetComponent<ItemController>();      
    }

    void OnEnable()
    {
        // Pooled items are reused, so the lifetime is restored on every enable, not only on first
        // spawn.
        lifeTime = lifeTimeMax;
    }

    void Update()
    {
        Life();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "maincharacter")
        {
            inforSound.idSpeaker = 2;
            if (idItem == 4)
            {
                inforSound.idSound = 2;
            }
            else
            {
                inforSound.idSound = 2;
            }  
            this.PostEvent(EventID.OnPlaySound, inforSound);
            this.PostEvent(EventID.OnPickItem, idItem);
            // Only item 3 changes the coin total; the other items report through OnPickItem alone.
            if(idItem == 3)
            {
                this.PostEvent(EventID.OnChangeCoin, valueItemCoin);
            }          
            SmartPool.Despawn(gameObject);
        }       
    }

    void Life()
    {
        // Counts down and moves the item only while lifeTime is above zero. On the first frame at
        // or below zero, the item goes back to the pool.
        if(itemController.lifeTime > 0)
        {
            itemController.lifeTime -= Time.deltaTime;
            Move();
        }
        else
        {
            SmartPool.Despawn(gameObject);
        }       
    }

    void Move()
    {
        transform.Translate(Vector2.left * Time.deltaTime * speed);
    }
}
