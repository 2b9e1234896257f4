/*
 * Runs one boss fight. Start loads the boss's stats from statBossList by idBoss. delayMove then
 * repeats a cycle: it tweens the boss to random points from BossManager.listPos, waits, and sets
 * one of two Animator triggers, picked 70/30. Damage arrives through the OnSkillMainCharacter
 * event and goes through TakeDamge into ChangeHP, which posts the HP bar event and starts
 * delay_Die once HP reaches zero. delay_Skill_0 and delay_Skill_1 spawn each boss's projectile
 * bursts from SmartPool and post sounds. delay_Die plays the death effect and stops the movement
 * cycle, then uses the saved level number to hand over to the next boss or show the win popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Observer;

public class BossController : MonoBehaviour
{
    /// <summary>
    /// Filled in LoadStat from the statBossList entry. statHP is the live value that ChangeHP
    /// changes, and statHPMax only goes into the HP bar event.
    /// </summary>
    string bossName;
    int statAttack;
    int statDefence;
    int statHP;
    int statHPMax;
    int skill0_TimeCooldown;
    int skill1_TimeCooldown;
    /// <summary>
    /// DOMove takes moveSpeed as the tween duration in seconds, so a larger value makes the boss
    /// slower. timeDelay_Move and timeDelay_Skill are the waits in delayMove after each move and
    /// after each skill trigger.
    /// </summary>
    float moveSpeed;
    float timeDelay_Move;
    float timeDelay_Skill;

    [SerializeField]
    StatBossList statBossList;
    [SerializeField]
    int idBoss;
    [SerializeField]
    GameObject[] listSkill;
    [SerializeField]
    Transform[] listTransformSkill;
    [SerializeField]
    GameObject effectBotDie;


    Animator animBoss;
    readonly string strSkill0 = "skill0";
    readonly string strSkill1 = "skill1";

    /// <summary>
    /// A single InforSound object serves every sound event here, and its fields are overwritten
    /// before each PostEvent.
    /// </summary>
    InforSound inforSound = new InforSound();
    /// <summary>
    /// Set true in delay_Die. From then on, new movement cycles, skill bursts and damage are
    /// refused.
    /// </summary>
    bool isDie;
    int idLevel;
    BossManager bossManager;
    PopupGameOver popupGameOver;
    Coroutine playIE;
    // Use this for initialization
    void Start ()
    {
        // Order matters here. LoadStat must run before Move, because delayMove reads moveSpeed and
        // the delays. ChangeHP(0) posts the first HP bar value without changing HP, and if the
        // loaded HP is already at or below zero, that same call starts the death sequence.
        popupGameOver =   PopupGameOver.Instance;
        bossManager = BossManager.Instance;
        animBoss = gameObject.GetComponent<Animator>();
        RegisterListener();
        // BossManager reads the same PlayerPrefs key, so both agree on the level that picks the
        // first boss and the handover in delay_Die.
        idLevel = PlayerPrefs.GetInt("SelectManageridLevel", 0);
        LoadStat(idBoss);
        Move();
        ChangeHP(0);
    }

    void RegisterListener()
    {
        // The payload is cast to int, so OnSkillMainCharacter must carry an int damage value; any
        // other payload type throws InvalidCastException in this listener.
        this.RegisterListener(EventID.OnSkillMainCharacter, (param) => TakeDamge((int)param));
        this.RegisterListener(EventID.OnDieMainCharacter, (param) => MainCharacterDie());
    }

    void LoadStat(int id)
    {
        // id must be a valid index into statBossInformation. The fight starts from the stored
        // statHP, not from statHPMax.
        bossName = statBossList.statBossInformation[id].bossName;
        statAttack = statBossList.statBossInformation[id].statAttack;
        statDefence = statBossList.statBossInformation[id].statDefence;
        statHP = statBossList.statBossInformation[id].statHP;
        statHPMax = statBossList.statBossInformation[id].statHPMax;
        skill0_TimeCooldown = statBossList.statBossInformation[id].skill0_TimeCooldown;
        skill1_TimeCooldown = statBossList.statBossInformation[id].skill1_TimeCooldown;
        moveSpeed = statBossList.statBossInformation[id].moveSpeed;
        timeDelay_Move = statBossList.statBossInformation[id].timeDelay_Move;
        timeDelay_Skill = statBossList.statBossInformation[id].timeDelay_Skill;
    }

    void ChangeHP(int valueHP)
    {
        statHP += valueHP;
        // A new UIHpBoss is posted on each call. HP is not clamped, so a boss at 5 HP hit for 12
        // posts -7 against the max.
        UIHpBoss uIHpBoss = new UIHpBoss();
        uIHpBoss.valueHp = statHP;
        uIHpBoss.valueHpMax = statHPMax;
        this.PostEvent(EventID.OnChangeBarHPBoss, uIHpBoss);
        // Only the first hit that leaves HP at or below zero gets here and calls Die, because
        // TakeDamge lets no hit through once HP is gone.
        if (statHP <= 0)
        {
            Die();
        }
    }

    void Move()
    {
        // delayMove restarts itself and keeps each new cycle in playIE, so delay_Die stops the
        // cycle that is running.
        playIE = StartCoroutine(delayMove());
    }

    void Attack_Skill_0()
    {
        // Only sets the Animator trigger named skill0; no projectile is spawned in this method.
        animBoss.SetTrigger(strSkill0);
    }

    void Attack_Skill_1()
    {
        animBoss.SetTrigger(strSkill1);
    }

    void TakeDamge(int damge)
    {
        // isDie turns true only after about 0.7 s of the death sequence, so hits in that window
        // are stopped by HP being gone, and only one death sequence starts.
        if (!isDie && statHP > 0)
        {
            // The damage is subtracted as given; for example, 30 HP hit for 12 leaves 18.
            ChangeHP(-damge);
        }
    }

    void Die()
    {  
        // Runs as a coroutine so that the waits inside delay_Die can pass while the game goes on.
        StartCoroutine(delay_Die());
    }

    void MainCharacterDie()
    {
        // With the collider off, no more collision or trigger contacts reach the boss after the
        // main character dies; movement and skills go on.
        gameObject.GetComponent<Collider2D>().enabled = false;
    }

    IEnumerator delayMove()
    {
        // isDie is checked only on entry. A cycle already past this check finishes its moves and
        // its trigger unless delay_Die stops it through playIE.
        if (!isDie)
        {
            // Bosses 0 to 3 make one move per cycle to one of listPos[0..7]. The others make two
            // moves among listPos[0..9], so listPos needs ten entries for them. Random.Range with
            // int arguments leaves out the upper bound.
            if (idBoss < 4)
            {
                int idPos = Random.Range(0, 8);
                // DOMove returns at once, and the tween runs on its own while the coroutine waits
                // timeDelay_Move.
                transform.DOMove(bossManager.listPos[idPos].position, moveSpeed);
                yield return new WaitForSeconds(timeDelay_Move);
            }
            else
            {
                int idPos = Random.Range(0, 10);
                transform.DOMove(bossManager.listPos[idPos].position, moveSpeed);
                yield return new WaitForSeconds(timeDelay_Move);
                idPos = Random.Range(0, 10);
                transform.DOMove(bossManager.listPos[idPos].position, moveSpeed);
                yield return new WaitForSeconds(timeDelay_Move);
            }
            // Choose returns 0 with weight 0.7 and 1 with weight 0.3, so skill0 is picked in about
            // seven cycles out of ten.
            float[] probs = { 0.7f, 0.3f };
            float x = Choose(probs);
            if (x == 0)
            {
                Attack_Skill_0();
            }
            else
            {
                Attack_Skill_1();
            }
            // After the trigger, the boss stays at its last point for timeDelay_Skill before the
            // next cycle begins.
            yield return new WaitForSeconds(timeDelay_Skill);
            // Each cycle starts a new coroutine rather than looping; it is kept in playIE, so
            // StopCoroutine(playIE) in delay_Die ends the cycle that is waiting.
            playIE = StartCoroutine(delayMove());
        }   
    }

    /// <summary>
    /// Each boss id has its own burst of listSkill[0] projectiles with short gaps, and ids outside
    /// 0 to 7 spawn nothing. isDie is tested only on entry, so shots after a wait still spawn if
    /// the boss dies mid-burst.
    /// </summary>
    IEnumerator delay_Skill_0()
    {
        if (!isDie)
        {
            switch (idBoss)
            {
                case 0:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 1 fires from point 0, then 0.2 s later from point 1, with a sound for each
                // shot.
                case 1:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.2f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                case 2:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 18;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 3 fires three shots from point 0, 0.2 s apart, which takes 0.4 s in total.
                case 3:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.2f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.2f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                case 4:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 5 posts one sound for the whole burst. It fires three shots at once, at
                // point 0 and 0.5 units above and below it, then two more 0.1 s later turned -9
                // and 9 degrees about the Z axis.
                case 5:
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector2(listTransformSkill[0].position.x, listTransformSkill[0].position.y + 0.5f), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector2(listTransformSkill[0].position.x, listTransformSkill[0].position.y - 0.5f), Quaternion.identity);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position , Quaternion.AngleAxis(-9f,  Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(9f, Vector3.forward));
                    break;
                // Boss 6 fires from point 0, then after 0.1 s from 1 unit above it, then after
                // 0.05 s more from 1 unit below it.
                case 6:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[0], new Vector2(listTransformSkill[0].position.x, listTransformSkill[0].position.y + 1f), Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.05f);
                    SmartPool.Spawn(listSkill[0], new Vector2(listTransformSkill[0].position.x, listTransformSkill[0].position.y - 1f), Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                case 7:
                    // Boss 7 uses spawn point 1 for this skill, not point 0.
                    SmartPool.Spawn(listSkill[0], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 15;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
            }
        }
    }

    /// <summary>
    /// Same scheme as delay_Skill_0, but with listSkill[1] at listTransformSkill[1]. Angled shots
    /// are rotated about the Z axis, so several together spread out as a fan.
    /// </summary>
    IEnumerator delay_Skill_1()
    {
        if (!isDie)
        {
            switch (idBoss)
            {
                case 0:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                case 1:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 2 fires one straight shot, then 0.1 s later a pair at -9 and 9 degrees.
                case 2:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position,  Quaternion.AngleAxis(-9f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(9f, Vector3.forward));
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                case 3:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.2f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 4 widens the fan in three waves 0.1 s apart: 1 shot, then 2 at ±10 degrees,
                // then 3 at 0 and ±15 degrees. That makes six projectiles, with one sound at the
                // start.
                case 4:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSpeaker = 7;
                    inforSound.idSound = 15;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-10f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(10f, Vector3.forward));
                    yield return new WaitForSeconds(0.1f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position,  Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-15f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(15f, Vector3.forward));
                    break;
                case 5:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 16;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.3f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 16;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 6 fires four waves 0.05 s apart: 1 shot, then 3 (0, ±10 degrees), then 4
                // (±5, ±20 degrees), then 3 (0, ±30 degrees). That makes eleven projectiles in
                // 0.15 s.
                case 6:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.05f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-10f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(10f, Vector3.forward));
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.05f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(5f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-5f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-20f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(20f, Vector3.forward));
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.05f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position,  Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(-30f, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.AngleAxis(30f, Vector3.forward));
                    inforSound.idSound = 17;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
                // Boss 7 fires two single straight shots 0.5 s apart, each with its own sound.
                case 7:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 16;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    yield return new WaitForSeconds(0.5f);
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    inforSound.idSound = 16;
                    inforSound.idSpeaker = 7;
                    this.PostEvent(EventID.OnPlaySound, inforSound);
                    break;
            }
        }
    }

    IEnumerator delay_Die()
    {
        inforSound.idSpeaker = 3;
        inforSound.idSound = 8;
        this.PostEvent(EventID.OnPlaySound, inforSound);
        // The death effect spawns at listTransformSkill[2], so that third spawn point must exist.
        SmartPool.Spawn(effectBotDie, listTransformSkill[2].position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.5f);
        isDie = true;
        // The running move tween is killed, then a zero-length tween jumps the boss to listPosDie.
        transform.DOKill();
        transform.DOMove(bossManager.listPosDie.position, 0f);
        // playIE holds the latest delayMove cycle, so stopping it ends the movement loop.
        if(playIE != null)
        {
            StopCoroutine(playIE);
        }     
        // Another 0.5 s passes before the level decides what follows, about 1.2 s after the
        // killing hit.
        yield return new WaitForSeconds(0.5f);
        // Levels 0 to 7 have a single boss. Its death posts OnDieBoss, hides the boss and shows
        // the win popup.
        if (idLevel < 8)
        {
            this.PostEvent(EventID.OnDieBoss);
            gameObject.SetActive(false);
            popupGameOver.ShowPopupWin();
        }
        else if (idLevel < 16)
        {
            // Levels 8 to 15 hand over once. The boss whose idBoss equals idLevel - 8 hides itself
            // and posts OnNextBoss, and BossManager.NextBoss spawns listBoss[idBoss + 1]. For
            // example, at level 10, boss 2 hands over to boss 3, whose death gives 10 - 8 - 3 =
            // -1, so it ends in the win branch.
            if(idLevel - 8 - idBoss == 0)
            {
                gameObject.SetActive(false);
                if (idLevel != 15)
                {
                    this.PostEvent(EventID.OnNextBoss, idBoss);
                }
                else
                {
                    // At level 15 the fight starts at boss 7. Posting 7 - 8 = -1 makes NextBoss
                    // spawn listBoss[0], and boss 0 then gives 15 - 8 - 0 = 7, so its death shows
                    // the win popup.
                    this.PostEvent(EventID.OnNextBoss, idBoss - 8);
                }              
            }
            else
            {
                this.PostEvent(EventID.OnDieBoss);
                gameObject.SetActive(false);
                popupGameOver.ShowPopupWin();
            }
        }
        else if(idLevel < 22)
        {
            // Levels 16 to 21 keep handing over while idBoss is at most idLevel - 15. At level 18
            // the fight starts at boss 2. Bosses 2 and 3 hand over (0 and -1 are both >= -1), and
            // boss 4 gives -2 and ends with the win popup, so three bosses are fought.
            if (idLevel - 16 - idBoss >= -1)
            {
                gameObject.SetActive(false);
                this.PostEvent(EventID.OnNextBoss, idBoss);
            }
            else
            {
                this.PostEvent(EventID.OnDieBoss);
                gameObject.SetActive(false);
                popupGameOver.ShowPopupWin();
            }
        }   
    }

    /// <summary>
    /// Weighted pick: the method returns the index of the weight band that holds a random point in
    /// [0, total]. For {0.7, 0.3}, a Random.value of 0.85 is not below 0.7, drops to 0.15, which is
    /// below 0.3, so 1 comes back. Random.value can be exactly 1, leaving 0.3, which is not below
    /// 0.3, so the loop ends and the last index is returned. The index comes back as a float.
    /// </summary>
    float Choose(float[] probs)
    {

        float total = 0;

        foreach (float elem in probs)
        {
            total += elem;
        }

        float randomPoint = Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        return probs.Length - 1;
    }
}
