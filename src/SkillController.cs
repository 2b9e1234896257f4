/*
 * Moves a pooled projectile along its local right axis at speed until lifeTime runs out, then
 * despawns it to SmartPool. OnEnable resets lifeTime, so each reuse from the pool starts with full
 * life. The other collider's tag decides what a collision does. Hitting "boss" posts
 * OnSkillMainCharacter with the damage, and hitting "maincharacter" posts OnSkillBoss. Meeting an
 * opposing skill may despawn this one, depending on both idSkill values.
 */
using UnityEngine;
using Observer;

public class SkillController : MonoBehaviour
{
    /// <summary>
    /// This is the same component fetched from its own GameObject, so lifeTime reads and writes
    /// through it hit this instance's own field.
    /// </summary>
    SkillController skillController;
    [SerializeField] int idType;
    [SerializeField] int idSkill;
    [SerializeField] int damge;
    [SerializeField] float speed;
    [SerializeField] float lifeTime;
    [SerializeField] float maxLifeTime;
    [SerializeField] bool isDontDestroy;
    [SerializeField] GameObject effectColliderSKill;
    [SerializeField] GameObject effectColliderSKill1;
    [SerializeField] GameObject effectColliderCharacter;
    [SerializeField] GameObject effectColliderCharacter1;
    InforSound inforSound = new InforSound();

    private void OnEnable()
    {
        skillController = this.gameObject.GetComponent<SkillController>();
        skillController.lifeTime = maxLifeTime;
    }

    void Update()
    {
        Life();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // The tag checks are separate ifs, but a collider has one tag, so at most one branch runs
        // per contact.
        if (coll.gameObject.tag == "boss")
        {
            inforSound.idSpeaker = 5;
            inforSound.idSound = 5;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            // Skills 2 and 3 use the second hit effect, spawned 0.8 units to the right. All other
            // skills spawn the first effect 1 unit to the right.
            if (idSkill == 2 || idSkill == 3)
            {
                SmartPool.Spawn(effectColliderCharacter1, new Vector2(this.gameObject.transform.position.x + 0.8f, this.gameObject.transform.position.y), Quaternion.identity);
            }
            else
            {
                SmartPool.Spawn(effectColliderCharacter,  new Vector2(this.gameObject.transform.position.x + 1f, this.gameObject.transform.position.y), Quaternion.identity);
            }
            
            this.PostEvent(EventID.OnSkillMainCharacter, damge);
            SmartPool.Despawn(this.gameObject);
        }

        if (coll.gameObject.tag == "boss_skill")
        {
            // An opposing skill with idSkill 0 despawns this projectile unless isDontDestroy is
            // set, and any other opposing idSkill always despawns it. The other object is expected
            // to carry a SkillController.
            if(coll.gameObject.GetComponent<SkillController>().idSkill==0)
            {
                if (isDontDestroy != true)
                {
                    SmartPool.Despawn(this.gameObject);
                }
            }
            else
            {
                SmartPool.Despawn(this.gameObject);
            }
        }

        if (coll.gameObject.tag == "maincharacter")
        {
            inforSound.idSpeaker = 4;
            inforSound.idSound = 5;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            // Only skill 1 uses the second effect on the character, spawned at the projectile's
            // own position with no offset.
            if (idSkill == 1)
            {
                SmartPool.Spawn(effectColliderCharacter1,  new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y),    Quaternion.identity);
            }
            else
            {
                SmartPool.Spawn(effectColliderCharacter, new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.y), Quaternion.identity);
            }
            
            this.PostEvent(EventID.OnSkillBoss, damge);
            SmartPool.Despawn(this.gameObject);
        }

        if (coll.gameObject.tag == "maincharacter_skill")
        {
            inforSound.idSpeaker = 3;
            inforSound.idSound = 4;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            // Skill 0 always despawns on contact with a character skill. Skill 1 despawns only
            // against skills 2 or 3 and otherwise spawns an effect and keeps flying. Any other
            // idSkill only plays the sound.
            if (idSkill == 0)
            {
                SmartPool.Despawn(this.gameObject);
                SmartPool.Spawn(effectColliderSKill, new Vector2(this.gameObject.transform.position.x-0.5f, this.gameObject.transform.position.y), Quaternion.identity);
            }
            else if (idSkill == 1)
            {
                // The empty catch swallows any exception from the lookup, such as a missing
                // component, and then no effect spawns.
                try
                {
                    if (coll.gameObject.GetComponent<SkillController>().idSkill == 2 || coll.gameObject.GetComponent<SkillController>().idSkill == 3)
                    {
                        SmartPool.Spawn(effectColliderSKill1, new Vector2(this.gameObject.transform.position.x - 0.5f, this.gameObject.transform.position.y), Quaternion.identity);
                        SmartPool.Despawn(this.gameObject);
                    }
                    else
                    {
                        SmartPool.Spawn(effectColliderSKill, new Vector2(this.gameObject.transform.position.x - 0.5f, this.gameObject.transform.position.y), Quaternion.identity);
                    }
                }
                catch { }
            }                
        }
    }

    void Life()
    {
        if (skillController.lifeTime > 0)
        {
            // The frame that takes lifeTime past zero still moves. The despawn happens on the next
            // Update.
            lifeTime -= Time.deltaTime;
            Move();
        }
        else
        {
            SmartPool.Despawn(this.gameObject);
        }
    }

    void Move()
    {
        // Translate defaults to Space.Self, so the direction follows the object's rotation; a
        // projectile rotated 180° moves left.
        this.transform.Translate(Vector2.right * Time.deltaTime * speed);
    }
}
