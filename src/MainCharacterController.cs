/*
 * Runs the player's hero. It loads the hero's stats from a list by idMainCharacter, moves the hero
 * toward touches on the left two-thirds of the screen, regenerates mana every second, and runs
 * five skills as coroutines that spend mana, fire animator triggers, post sound events and spawn
 * pooled projectiles. HP and mana live only in this class, and each change goes through ChangeHP
 * or ChangeMana, which post bar-update events for the UI. Item pickups, boss attacks and boss
 * death arrive as observer events registered in Start. Death sets isDie, which stops movement and
 * damage before the game-over popup is shown.
 */
using DG.Tweening;
using Observer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Stats are copied into plain fields once in Start, so later edits to the stat list do not reach a
/// running hero, except the armor flag, which delay_Item_Armor reads again when armor expires.
/// </summary>
public class MainCharacterController : Singleton<MainCharacterController>
{
    /// <summary>
    /// Indexed by idMainCharacter in LoadStat and delay_Item_Armor, so it needs an entry at that
    /// index.
    /// </summary>
    [SerializeField] StatCharacterList statCharacterList;

    /// <summary>
    /// Slots by use: 0 HP item, 1 mana item, 2 full-regen item, 3 coin item, 4 armor item, 5 death
    /// effect.
    /// </summary>
    [SerializeField] GameObject[] effectItem;

    #region SKILL
    /// <summary>
    /// Both arrays are indexed by skill number 0 to 4: the prefab to spawn and the transform whose
    /// position it spawns at.
    /// </summary>
    [SerializeField] GameObject[] listSkill;
    [SerializeField] Transform[] listTransformSkill;
    #endregion

    #region POSITION CHARACTERS
    [SerializeField] GameObject handLeft;
    /// <summary>
    /// Skill 4's effect is parented to this hand so it follows the hero while it plays.
    /// </summary>
    [SerializeField] GameObject handRight;
    #endregion

    #region AUDIO
    /// <summary>
    /// One instance is reused for every sound post, so its two ids are overwritten right before
    /// each PostEvent.
    /// </summary>
    InforSound inforSound = new InforSound();
    #endregion

    /// <summary>
    /// Holds the last touch point in world space; it starts at the spawn position.
    /// </summary>
    private Vector3 mousePos;
    private Transform t;

    /// <summary>
    /// Also picks which projectile pattern skills 0 and 1 spawn; ids 0 to 5 have patterns.
    /// </summary>
    public int idMainCharacter;

    int statAttack;
    int statDefence;
    int statHP;
    int statMana;
    int statHPMax;
    int statManaMax;
    int regenerateManaPerSecond;

    int manaCostSkill0;
    int manaCostSkill1;
    int manaCostSkill2;
    int manaCostSkill3;
    int manaCostSkill4;

    float moveSpeed;
    bool isArmor;

    Animator animationCharacter;

    bool isDie = false;

    /// <summary>
    /// Shared lock: every skill checks it, but only skills 2, 3 and 4 set it, so skills 0 and 1 can
    /// overlap with each other.
    /// </summary>
    bool isDoingSkill = false; // cuong hoa
    /// <summary>
    /// Only stops skills 0 and 1 from firing the animator trigger again while one is playing; it
    /// does not block their mana cost or spawns.
    /// </summary>
    bool isDoingSkill0 = false; // bool bien
    bool isDoingSkill1 = false; // bool tan cao

    /// <summary>
    /// Trigger mapping: skills 0 and 1 both fire strSkill0, skill 2 fires strSkill2, skill 3 fires
    /// strSkill1, and skill 4 fires strSkill3.
    /// </summary>
    readonly string strSkill0 = "skill0"; // key trigger cua animation bien
    readonly string strSkill1 = "skill1";
    readonly string strSkill2 = "skill2";
    readonly string strSkill3 = "skill3";

    private void Start()
    {
        mousePos = transform.position;

        t = gameObject.transform;

        animationCharacter = gameObject.GetComponent<Animator>();

        RegisterListener();

        // Stats must load before the regen coroutine starts, because that coroutine receives
        // regenerateManaPerSecond once, as an argument.
        LoadStat(idMainCharacter);

        RegenManaPerSecond();
    }

    private void Update()
    {
        // After death this stops all touch movement.
        if (!isDie)
        {
            Move();
        }
    }

    // --------------------------------------private func----------------------------
    void RegisterListener()
    {
        // Each payload is cast straight to int, so senders of pick-item and boss-skill events must
        // pass an int.
        this.RegisterListener(EventID.OnPickItem, (param) => TakeItem((int)param));
        this.RegisterListener(EventID.OnSkillBoss, (param) => TakeDamge((int)param));
        this.RegisterListener(EventID.OnDieBoss, (param) => BossDie());
    }
    /// <summary>
    /// Copies every stat for hero id; the current HP and mana start at the list's values, not at
    /// the max values.
    /// </summary>
    void LoadStat(int id)
    {
        statAttack = statCharacterList.statCharacterInformation[id].statAttack;
        statDefence = statCharacterList.statCharacterInformation[id].statDefence;

        statHP = statCharacterList.statCharacterInformation[id].statHP;
        statMana = statCharacterList.statCharacterInformation[id].statMana;

        statHPMax = statCharacterList.statCharacterInformation[id].statHPMax;
        statManaMax = statCharacterList.statCharacterInformation[id].statManaMax;

        regenerateManaPerSecond = statCharacterList.statCharacterInformation[id].regenerateManaPerSecond;

        manaCostSkill0 = statCharacterList.statCharacterInformation[id].manaCostSkill0;
        manaCostSkill1 = statCharacterList.statCharacterInformation[id].manaCostSkill1;
        manaCostSkill2 = statCharacterList.statCharacterInformation[id].manaCostSkill2;
        manaCostSkill3 = statCharacterList.statCharacterInformation[id].manaCostSkill3;
        manaCostSkill4 = statCharacterList.statCharacterInformation[id].manaCostSkill4;

        moveSpeed = statCharacterList.statCharacterInformation[id].moveSpeed;
        isArmor = statCharacterList.statCharacterInformation[id].isArmor;
    }
    void Move()
    {
        // cham chuot tue man hinh
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    // Integer division: with a 1080-pixel-wide screen the limit is 2 * 1080 / 3 =
                    // 720, so touches at x 720 or more are ignored.
                    if (touch.position.x < 2 * Screen.width / 3) // cham vao 2/3 man hinh ben tay trai moi di chuyen nhan vat
                    {
                        // Reads the same first touch again and converts its screen position to a
                        // world point.
                        mousePos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                        // The target is one unit below the finger and has z 0. Lerp moves only a
                        // fraction of the gap each frame: with moveSpeed 5 and a 0.02 s frame, the
                        // hero covers 10% of the gap, and a factor of 1 or more snaps it to the
                        // target.
                        t.position = Vector3.Lerp(t.position, new Vector2(mousePos.x, mousePos.y - 1), moveSpeed * Time.deltaTime);
                    }
                }
            }
        }
    }
    void RegenManaPerSecond()
    {
        // The amount per tick is fixed when this starts; later changes to regenerateManaPerSecond
        // do not affect it.
        StartCoroutine(delay_regen_mana(regenerateManaPerSecond));
    }

    /// <summary>
    /// Adds valueHP with no upper clamp, so callers that heal pass statHPMax - statHP to land
    /// exactly on the max. The bar event is posted before the death check, so the UI also sees the
    /// final 0 or negative value.
    /// </summary>
    void ChangeHP(int valueHP)
    {
        statHP += valueHP;

        UIHpMain uIHpMain = new UIHpMain();
        uIHpMain.valueHp = statHP;
        uIHpMain.valueHpMax = statHPMax;

        this.PostEvent(EventID.OnChangeBarHpMC, uIHpMain);

        if (statHP <= 0)
        {
            // TakeDamge stops dealing damage once isDie is set, so a normal hit cannot start the
            // death coroutine twice.
            Die();
        }
    }
    /// <summary>
    /// Only the upper bound is clamped: mana 95 of 100 plus 10 gives 100. Skills check the cost
    /// before spending, so mana does not go below 0.
    /// </summary>
    void ChangeMana(int valueMana)
    {
        if (statMana + valueMana > statManaMax)
        {
            statMana = statManaMax;
        }
        else
        {
            statMana += valueMana;
        }

        UIManaMain uIManaMain = new UIManaMain();
        uIManaMain.valueMana = statMana;
        uIManaMain.valueManaMax = statManaMax;
        this.PostEvent(EventID.OnChangeBarManaMC, uIManaMain);
    }
    void TakeItem(int idItem)
    {
        // Ids 0 to 4 are handled and any other id is ignored. Each case starts a two-second (ten
        // for armor) effect coroutine beside its stat change.
        switch (idItem)
        {
            case 0:
                ChangeHP(statHPMax - statHP);
                StartCoroutine(delay_Item_Hp());
                break;
            case 1:
                ChangeMana(statManaMax - statMana);
                StartCoroutine(delay_Item_Mana());
                break;
            case 2:
                ChangeHP(statHPMax - statHP);
                ChangeMana(statManaMax - statMana);
                StartCoroutine(delay_Item_RegenAll());
                break;
            case 3:
                // The coin item only shows its effect here; nothing in this class changes coins.
                StartCoroutine(delay_Item_Coin());
                break;
            case 4:
                StartCoroutine(delay_Item_Armor());
                break;
        }
    }
    void TakeDamge(int damge)
    {
        // While armor is on, the whole hit is ignored rather than reduced; statDefence is not
        // used.
        if (!isDie && !isArmor)
        {
            ChangeHP(-damge);
        }
    }
    void Die()
    {
        StartCoroutine(delay_Die());
    }
    void BossDie()
    {
        // Turning off the collider stops physics contacts with the hero once the boss is dead.
        gameObject.GetComponent<Collider2D>().enabled = false;
    }
    // ----------------------------------PUBLIC FUNC-----------------------------

    public void Attack_Skill_0()
    {
        StartCoroutine(delay_Skill_0());
    }
    /// <summary>
    /// The checks run when the coroutine starts, before the first yield. A call that fails them
    /// spends nothing and ends at once.
    /// </summary>
    IEnumerator delay_Skill_0()
    {
        if (!isDoingSkill && statMana >= manaCostSkill0)
        {
            if (!isDoingSkill0)
            {
                isDoingSkill0 = true;
                animationCharacter.SetTrigger(strSkill0);
            }

            // Mana is spent right away, but projectiles appear only after the 0.6 s wind-up, in
            // time with the animation.
            ChangeMana(-manaCostSkill0);

            yield return new WaitForSeconds(.6f);
            inforSound.idSpeaker = 6;
            inforSound.idSound = 9;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            // Pattern by hero id: 0 one shot, 1 two stacked 0.4 apart, 2 a narrow ±5° spread of
            // three, 3 a five-shot V, and 4 and 5 a nine-shot fan. Any other id spends mana but
            // spawns nothing.
            switch (idMainCharacter)
            {
                case 0:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    break;
                case 1:
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x, listTransformSkill[0].position.y + 0.2f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x, listTransformSkill[0].position.y - 0.2f, 0), Quaternion.identity);
                    break;
                case 2:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(5, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-5, Vector3.forward));
                    break;
                case 3:
                    // The x offsets -0.6, -0.3, 0, -0.3, -0.6 paired with y offsets +0.5 to -0.5
                    // form a V whose tip is at the spawn point and whose arms trail behind it.
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x - 0.6f, listTransformSkill[0].position.y + 0.5f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x - 0.3f, listTransformSkill[0].position.y + 0.2f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x, listTransformSkill[0].position.y, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x - 0.3f, listTransformSkill[0].position.y - 0.2f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], new Vector3(listTransformSkill[0].position.x - 0.6f, listTransformSkill[0].position.y - 0.5f, 0), Quaternion.identity);
                    break;
                case 4:
                    // Rotations about z of 0, ±20, ±40, ±80 and ±100 degrees give nine shots
                    // covering 200 degrees.
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(20, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-20, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(40, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-40, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(80, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-80, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(100, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-100, Vector3.forward));
                    break;
                case 5:
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.identity);
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(20, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-20, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(40, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-40, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(80, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-80, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(100, Vector3.forward));
                    SmartPool.Spawn(listSkill[0], listTransformSkill[0].position, Quaternion.AngleAxis(-100, Vector3.forward));
                    break;
            }

            yield return new WaitForSeconds(.6f);

            // The first skill 0 or 1 coroutine to finish clears the flag, even if another one
            // started later is still playing.
            isDoingSkill0 = false;
        }
    }

    public void Attack_Skill_1()
    {
        StartCoroutine(delay_Skill_1());
    }
    /// <summary>
    /// Same flow and timing as skill 0 with its own cost, sound and prefab. It reuses the strSkill0
    /// animation and the isDoingSkill0 flag, so skills 0 and 1 share that trigger guard.
    /// </summary>
    IEnumerator delay_Skill_1()
    {
        if (!isDoingSkill && statMana >= manaCostSkill1)
        {
            if (!isDoingSkill0)
            {
                isDoingSkill0 = true;
                animationCharacter.SetTrigger(strSkill0);
            }

            ChangeMana(-manaCostSkill1);

            yield return new WaitForSeconds(.6f);
            inforSound.idSpeaker = 6;
            inforSound.idSound = 10;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            switch (idMainCharacter)
            {
                case 0:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    break;
                case 1:
                    SmartPool.Spawn(listSkill[1], listTransformSkill[1].position, Quaternion.identity);
                    break;
                case 2:
                    // Takes its x from the skill-1 spawn transform but its y from the skill-0
                    // spawn transform; the other multi-shot cases below do the same.
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y + 0.2f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y - 0.2f, 0), Quaternion.identity);
                    break;
                case 3:
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y + 0.2f, 0), Quaternion.AngleAxis(5, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y - 0.2f, 0), Quaternion.AngleAxis(-5, Vector3.forward));
                    break;
                case 4:
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x - 0.3f, listTransformSkill[0].position.y + 0.3f, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x - 0.3f, listTransformSkill[0].position.y - 0.3f, 0), Quaternion.identity);
                    break;
                case 5:
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x - 0.3f, listTransformSkill[0].position.y + 0.3f, 0), Quaternion.AngleAxis(5, Vector3.forward));
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x, listTransformSkill[0].position.y, 0), Quaternion.identity);
                    SmartPool.Spawn(listSkill[1], new Vector3(listTransformSkill[1].position.x - 0.3f, listTransformSkill[0].position.y - 0.3f, 0), Quaternion.AngleAxis(-5, Vector3.forward));
                    break;
            }

            yield return new WaitForSeconds(.6f);

            isDoingSkill0 = false;
        }
    }

    public void Attack_Skill_2()
    {
        StartCoroutine(delay_Skill_2());
    }
    IEnumerator delay_Skill_2()
    {
        // Takes the shared lock for the 0.7 s wind-up, so skills 3 and 4 and new skill 0 or 1
        // calls are refused until the projectile spawns.
        if (!isDoingSkill && statMana >= manaCostSkill2)
        {
            isDoingSkill = true;
            animationCharacter.SetTrigger(strSkill2);

            ChangeMana(-manaCostSkill2);

            inforSound.idSpeaker = 6;
            inforSound.idSound = 11;
            this.PostEvent(EventID.OnPlaySound, inforSound);
            // The charge sound plays at once and a second sound from speaker 1 plays with the
            // spawn after the wait.
            yield return new WaitForSeconds(.7f);
            inforSound.idSpeaker = 1;
            inforSound.idSound = 10;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            SmartPool.Spawn(listSkill[2], listTransformSkill[2].position, Quaternion.identity);

            isDoingSkill = false;
        }
    }
    public void Attack_Skill_3()
    {
        StartCoroutine(delay_Skill_3());
    }
    IEnumerator delay_Skill_3()
    {
        // Same lock pattern as skill 2 but with a shorter 0.4 s wind-up and a single sound.
        if (!isDoingSkill && statMana >= manaCostSkill3)
        {
            isDoingSkill = true;
            animationCharacter.SetTrigger(strSkill1);

            ChangeMana(-manaCostSkill3);

            yield return new WaitForSeconds(.4f);
            inforSound.idSpeaker = 6;
            inforSound.idSound = 13;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            SmartPool.Spawn(listSkill[3], listTransformSkill[3].position, Quaternion.identity);

            isDoingSkill = false;
        }
    }

    public void Attack_Skill_4()
    {
        StartCoroutine(delay_Skill_4());
    }
    IEnumerator delay_Skill_4()
    {
        // The only check is the shared lock; no mana is checked or spent. The 20-second button
        // cooldown lives in MainCharacterManager.
        if (!isDoingSkill)
        {
            isDoingSkill = true;
            animationCharacter.SetTrigger(strSkill3);

            // Spawned at the skill-4 transform, then moved under the right hand so it follows the
            // hero during the 1.3 s cast.
            GameObject obj = SmartPool.Spawn(listSkill[4], listTransformSkill[4].position, Quaternion.identity); // hieu ung hoa ra
            obj.transform.SetParent(handRight.transform);

            inforSound.idSpeaker = 1;
            inforSound.idSound = 14;
            this.PostEvent(EventID.OnPlaySound, inforSound);

            yield return new WaitForSeconds(1.3f);

            // hoi day mau sau 1.3
            ChangeHP(statHPMax - statHP);
            // Passing the gap to the max fills mana to exactly statManaMax, the same way HP is
            // filled above.
            ChangeMana(statManaMax - statMana);

            yield return new WaitForSeconds(.7f);

            // The lock is held 2.0 s in total: 1.3 s before the refill and 0.7 s after it.
            isDoingSkill = false;
        }
    }

    /// <summary>
    /// The item effect coroutines each show their slot for two seconds. A second pickup of the same
    /// item within that time is hidden when the first timer ends.
    /// </summary>
    IEnumerator delay_Item_Hp()
    {
        effectItem[0].SetActive(true);
        yield return new WaitForSeconds(2f);
        effectItem[0].SetActive(false);
    }
    IEnumerator delay_Item_Mana()
    {
        effectItem[1].SetActive(true);
        yield return new WaitForSeconds(2f);
        effectItem[1].SetActive(false);
    }
    IEnumerator delay_Item_RegenAll()
    {
        effectItem[2].SetActive(true);
        yield return new WaitForSeconds(2f);
        effectItem[2].SetActive(false);
    }
    IEnumerator delay_Item_Coin()
    {
        effectItem[3].SetActive(true);
        yield return new WaitForSeconds(2f);
        effectItem[3].SetActive(false);
    }
    IEnumerator delay_Item_Armor()
    {
        // A second armor pickup within 10s starts a second timer; the first one to finish turns
        // armor off early, back to the hero's own armor from its stats.
        isArmor = true;
        effectItem[4].SetActive(true);
        yield return new WaitForSeconds(10f);
        effectItem[4].SetActive(false);
        isArmor = statCharacterList.statCharacterInformation[idMainCharacter].isArmor;
    }

    IEnumerator delay_Die()
    {
        // Set first, so Move and TakeDamge stop before any wait.
        isDie = true;
        this.PostEvent(EventID.OnDieMainCharacter);

        effectItem[5].SetActive(true);
        yield return new WaitForSeconds(.2f);

        // WaitForSeconds uses scaled time, so at half speed the 1.2 s wait takes 2.4 real seconds
        // of slow motion.
        Time.timeScale = .5f;
        yield return new WaitForSeconds(1.2f);
        Time.timeScale = 1f;
        yield return new WaitForSeconds(.3f);
        PopupGameOver.Instance.ShowPopupLose();
        // Turning off the hero also stops its coroutines, including the endless mana regen loop.
        gameObject.SetActive(false);
    }

    IEnumerator delay_regen_mana(int value)
    {
        // Runs until the object is turned off or destroyed. Each second it adds value while mana
        // is below max, for example 98 of 100 plus 3 gives 100 because ChangeMana clamps.
        while (true)
        {
            yield return new WaitForSeconds(1f);

            if (statMana < statManaMax)
            {
                ChangeMana(value);
            }
        }
    }
}
