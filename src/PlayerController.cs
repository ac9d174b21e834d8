/*
 * Controls a player that rides a Dreamteck spline through the SplineFollower on rotationCenter,
 * and switches among three modes kept in controlMode. In ROAD mode a horizontal drag tilts the
 * follower's rotation offset. Once the tilt passes 90 degrees the player detaches and flies under
 * Rigidbody velocity, steered by yaw, until a Road collider is found nearby; it then reattaches at
 * the projector's percent. Finish, Water and Gameover contacts end the run through GameController.
 * The same component stores the player name and the skin index in PlayerPrefs, and unlocks skins
 * for 200 coins.
 */
using System.Collections;
using System.Collections.Generic;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public Service service;
    public TextMesh name_Player;

    public GameObject Ui;
    public GameObject InputFild;


    /// <summary>
    /// Counted in UTF-8 bytes, not characters, so ten three-byte CJK characters already reach the
    /// limit.
    /// </summary>
    private int MaxLimit = 30;

    public GameObject cube;
    public Material[] cubeMaterial;

    public int LockedIndex;
    public GameObject locked;
    public GameObject playBtn;
    public GameObject videoBtn;
    public GameObject coinBtn;

    /// <summary>
    /// Returning '\0' rejects the typed character. With 30 bytes already entered, even a one-byte
    /// ASCII letter makes 31 and is refused.
    /// </summary>
    private char _OnValidateInput(string text, int charIndex, char addedChar)//输入控制
    {
        if (System.Text.Encoding.UTF8.GetBytes(text + addedChar).Length > MaxLimit)
        {
            return '\0';
        }
        return addedChar;
    }





    public void GetInput(string name)//输入框
    {

        // An empty submission writes back the stored name, or the default string if none exists,
        // so the "Name" key always exists afterwards.
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("Name", PlayerPrefs.GetString("Name", "叫我第一名"));
        }
        else
        {
            PlayerPrefs.SetString("Name", name);
        }

        Ui.GetComponent<Text>().text = "";

        Debug.Log(PlayerPrefs.GetString("Name", "叫我第一名"));


    }

    public void GetInputName()//随机名字
    {

        string[] Name = { "不想长大", "春田花花", "我自豪", "笨蛋", "天使之翼", "小猪猪", "彩虹独角兽", "秀秀", "该死的温柔", "吴一饭", "强迫症患者", "小怪兽",
            "初夏听雪", "皮皮虾我们走", "雪花姐姐", "果酱吖", "张紫妍", "天使的初吻", "新手上路", "柠檬少女", "狂踩大神", "隐世少年", "漂亮兰兰", "掠夺你的心",
            "妖精的仆人", "拇指姑娘", "青春不朽", "大学舍友", "冰雪", "天然萌", "独秀", "蚂蚁吃象", "在校学生", "一天一个样", "怪咖", "迪迦奥特曼", "西瓜太郎",
            "乡镇小青年", "老村长", "一口茅台酒", "低情商男人", "你，是我的人", "可爱污女的萌大叔", "起司猫君", "東方可爱`≧-≦", "呆萌迷糊", "嗨-龙猫", "笨小蛋〞", "≧高冷萌杀手≦",
            "從未唄超越℡", "竹溪独逸", "Devil邪少", "风随心动", "哥哥很拽", "霸气春哥", "饥渴网恋狗", "该用户已经成仙", "天网恢恢肥而不腻", "鼻涕大佬", "肥趴", "首席养猪执行官", "国际辣条协会会长", "悦悦大哥",
            "思苦", "江月", "执笔江山", "醉态萌生", "阳光正好只欠拥抱", "迷失了自我", "爱恨都随风", "用余生告别", "小哥哥", "娇软的酷", "另类导师", "宿凌倾", "残影风", "沐云枫", "傲辰夜", "月离沧", "泽千天", "绅士的刺客", "你奈我何", "坦然面对",
            "深情失套路", "青春不终场", "南境野鬼", "往事干杯", "旧情复燃", "枕边旧宠", "风姿傲骨", "哪个二逼发明了考试", "酷到一无所有", "撩梦首席官", "小野马",
            "稳场学长", "笙歌歇尽", "口不择言", "深爱醉人", "孤傲像匹狼", "饮尽忌酒", "又酷又帅", "独占尤物", "不用留退路", "手提另类笔", "痴情男痞", "拥友如狗", "请叫我英雄",
            "樱野猫少女", "贝兰萌雪", "无暇阿萌", "半傻半疯半纯洁", "草莓味甜唇", "甜宠软妹", "几味少女", "调小鱼的小花猫", "澡澡猫会发光", "吱吱兔", "萌萌乖喵兔兔唔", "柠檬味妹纸", "软软可可爱了", "甜度超标",
            "懒灬猫", "喵咕酱", "软草莓", "初雪未央", "七姑娘", "仙气女孩", "仙女味的小可爱", "粉红酸果酱", "脚踩棉花糖", "幼龄少女", "幼稚园萌小疯", "喝露水长大的仙女", "清晨的小鹿", "海风少女",
            "月光里", "倒影", "橘子味的香蕉", "萌兔公主", "苩衣慕膤", "茶笺油灯", "西窗过雨", "挽风入耳", "辞半夏", "一笑动君心", "黛尽青丝", "雾影飘渺", "清墨悲秋", "北巷南猫", "花香和花", "彼岸星光ぐ", "清晓花浅笑", "苍行衣", "薄荷初夏╮", "夜雨微澜", "凡尘如梦",
            "萌雪甜心", "指尖凝香", "一袭可爱风", "南风与猫", "恰似半夏风", "初遇未遇", "搅碎一池星月", "树上猫", "萌动莼喵", "薰衣草得香", "雨歇梧桐泪", "细雨无眠", "哥对爱情过敏", "小瓶盖",
            "小肥宅", "长的省流量", "美少女壮士", "拯救胡萝卜", "飞吧皮卡丘", "猩猩点灯", "越王够贱", "我胸小随我爸", "萌得无药可救", "心已空、梦已醒", "帅的不敢出门", "囧囧有神", "清白路人" ,
            "软嘟嘟","神经侠侣","无情的泡面","标准衰哥"};
        // The int overload of Random.Range excludes its maximum, so index runs from 0 to
        // Name.Length - 1.
        int index = Random.Range(0, Name.Length);
        PlayerPrefs.SetString("Name", Name[index]);
        Ui.GetComponent<Text>().text = PlayerPrefs.GetString("Name");



    }





    void Start()
    {
        instance = this;   
        // Each launch marks skin 0 unlocked and selects it, so the player starts on a playable
        // skin.
        PlayerPrefs.SetInt("cubeMaterial0", 1);
        PlayerPrefs.SetInt("ColorIndex", 0);
        locked.gameObject.SetActive(false);
        playBtn.gameObject.SetActive(true);
        StartColor();
        InputFild.GetComponent<InputField>().onValidateInput += _OnValidateInput;

        // These starting values are what AttachToRoad and Reset restore.
        initialFallingSpeed = fallingSpeed;
        initialLocalPos = transform.localPosition;
        Ui.GetComponent<Text>().text = PlayerPrefs.GetString("Name", "叫我第一名");



        // This overrides any follower set in the Inspector. Speed 0 keeps the player still until
        // Go is called.
        parentFollower = rotationCenter.GetComponent<SplineFollower>();
        parentFollower.motion.rotationOffset = new Vector3(0, 0, 0);
        parentFollower.followSpeed = 0;
        initialPercent = parentFollower.result.percent;

        rig = GetComponent<Rigidbody>();
        controlMode = CONTROLMODE.ROAD;

    }

    /// <summary>
    /// Kinematic and without gravity, the body is moved only by the follower it is parented under.
    /// </summary>
    public void Go()
    {
        rig.isKinematic = true;
        rig.useGravity = false;

        parentFollower.followSpeed = roadSpeed;
    }

    void Update()
    {

        #region 金币修改
        // Only the values 1 and 0 change the buttons; any other value leaves both as they were.
        if (GlobalValue.VideoAppear == 1)
        {
            coinBtn.gameObject.SetActive(false);
            videoBtn.gameObject.SetActive(true);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            coinBtn.gameObject.SetActive(true);
            videoBtn.gameObject.SetActive(false);
        }
        #endregion

        // Refreshed every frame, so a name or skin change shows without extra calls.
        name_Player.GetComponent<TextMesh>().text = PlayerPrefs.GetString("Name", "叫我第一名");
        name_Player.GetComponent<TextMesh>().color = cube.GetComponent<SkinnedMeshRenderer>().material.color;


        // NONE is set after the water jump or a Gameover hit, and it blocks all steering.
        if (controlMode == CONTROLMODE.NONE) return;

        if (!IsFlying())
        {
            // canFly stays false for one second after reattaching, so a drag still held cannot
            // relaunch at once.
            if (canFly)
            {
                ManageRotationControl();
            }
        }
        else
        {
            ManageFlying();

            if (canCheckRoad)
            {
                ManageRoadDetection();
            }
            ManageSpeed();
        }
    }

    /// <summary>
    /// Overwrites the Rigidbody velocity every frame: flySpeed forward and -fallingSpeed
    /// vertically. Descent therefore speeds up as ManageFlying raises fallingSpeed.
    /// </summary>
    void ManageSpeed()
    {
        Vector3 velocity = transform.forward * flySpeed;
        velocity.y = -fallingSpeed;
        rig.velocity = velocity;
    }

    void ManageRotationControl()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The press position and starting tilt are recorded so the drag moves relative to
            // where the touch began.
            slidePressedPos = GetCorrectedMousePosition();
            slideReleasedPos = GetCorrectedMousePosition();
            pressedRot = parentFollower.motion.rotationOffset.z;
        }
        else if (Input.GetMouseButton(0)&&GameController.instance.isBegin)
        {
            slideReleasedPos = GetCorrectedMousePosition();
            // With moveSpeedCoef 180 and a 1080-pixel-wide screen, a 540-pixel drag targets
            // pressedRot + 90. The Lerp then covers 20% of the remaining gap each frame.
            float distance = slideReleasedPos.x - slidePressedPos.x;
            Vector3 eulerAngle = parentFollower.motion.rotationOffset;
            float newZ = pressedRot + distance * moveSpeedCoef / Screen.width;

            eulerAngle.z = Mathf.Lerp(eulerAngle.z, newZ, 0.2f);

            // Because of this clamp, the flight check below can pass only when maxAngle exceeds
            // 90.
            eulerAngle.z = Mathf.Clamp(eulerAngle.z, -maxAngle, maxAngle);

            if ( Mathf.Abs(eulerAngle.z) > 90)
            {
                StartFlying();
            }

            parentFollower.motion.rotationOffset = eulerAngle;
        }
        else if (Input.GetMouseButtonUp(0))
        {
        }
    }

    [Header(" Physics ")]
    public float roadSpeed = 7;
    bool canFly = true;

    /// <summary>
    /// Unparenting stops the spline from carrying the player. Only yaw is kept, and the body is
    /// lifted one unit.
    /// </summary>
    void StartFlying()
    {
        bubbleParticles.Stop();
        Debug.Log("Start Flying");
        animator.Play("Planer");
        controlMode = CONTROLMODE.FLY;
        parentFollower.motion.rotationOffset = Vector3.zero;
        transform.parent = null;
        rig.isKinematic = false;
        rig.useGravity = false;
        rig.velocity = transform.forward * flySpeed + Vector3.down * fallingSpeed;
        transform.position += Vector3.up;
        Vector3 eulerAngle = Vector3.zero;
        eulerAngle.y = transform.localEulerAngles.y;
        transform.localEulerAngles = eulerAngle;

        // Road checks pause for two seconds so the road just left does not reattach the player at
        // once.
        canCheckRoad = false;
        StartCoroutine("CanCheckRoadCoroutine");
    }

    void ManageFlying()
    {
        Debug.Log("Manage Flying");
        // fallingSpeed rises by a fixed step per rendered frame while flying.
        fallingSpeed += fallingSpeedIncreaseCoef;
        if (Input.GetMouseButtonDown(0))
        {
            slidePressedPos = GetCorrectedMousePosition();
            slideReleasedPos = GetCorrectedMousePosition();
            flyingPressedRot = transform.rotation.y;
        }
        else if (Input.GetMouseButton(0))
        {
            slideReleasedPos = GetCorrectedMousePosition();
            float distance = slideReleasedPos.x - slidePressedPos.x;
            Quaternion eulerAngle = transform.rotation;
            float newY = flyingPressedRot + distance * moveSpeedCoef / Screen.width;
            eulerAngle.y = Mathf.Lerp(eulerAngle.y, newY, 0.2f);
            eulerAngle.y = Mathf.Clamp(eulerAngle.y, -Mathf.Deg2Rad * maxAngle, Mathf.Deg2Rad * maxAngle);

            // Turns about world up by deltaTime × distance × flyingRotationCoef / Screen.width
            // degrees per frame, so a longer drag turns faster.
            transform.RotateAround(transform.position, Vector3.up, Time.deltaTime * distance * flyingRotationCoef / Screen.width);
        }
        else if (Input.GetMouseButtonUp(0))
        {
        }
    }

    public void ManageRoadDetection()
    {
        // The check uses a sphere of radius 1 around the player. AttachToRoad runs once for each
        // Road-tagged collider found.
        Collider[] hits = Physics.OverlapSphere(transform.position, 1f);
        foreach (Collider c in hits)
        {
            if (c.tag == "Road")
            {
                controlMode = CONTROLMODE.ROAD;
                AttachToRoad();
            }
        }
    }

    void AttachToRoad()
    {
        bubbleParticles.Play();
        animator.Play("Bouee");
        canFly = false;
        StartCoroutine("CanFlyCoroutine");


        rig.isKinematic = true;
        // The follower jumps to the percent from the projector, then the player is reparented with
        // its starting local pose and falling speed.
        parentFollower.SetPercent(projector.result.percent, false);
        parentFollower.motion.rotationOffset = Vector3.zero;
        transform.SetParent(rotationCenter);
        transform.localPosition = initialLocalPos;
        transform.localEulerAngles = Vector3.zero;
        fallingSpeed = initialFallingSpeed;
    }

    Vector3 GetCorrectedMousePosition()
    {
        // Moves the origin to the screen centre. Callers use only x differences, so the offset
        // cancels out.
        return new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2, Input.mousePosition.z);
    }

    bool IsFlying()
    {
        return controlMode != CONTROLMODE.ROAD;
    }

    IEnumerator CanCheckRoadCoroutine()
    {
        yield return new WaitForSeconds(2);
        canCheckRoad = true;
    }


    IEnumerator CanFlyCoroutine()
    {
        yield return new WaitForSeconds(1);
        canFly = true;
    }

    /// <summary>
    /// The jump runs at half time scale. With waterJumpVelocity 10 the launch is 10 forward and 15
    /// up, and drag 0.5 slows it.
    /// </summary>
    public void JumpInWater()
    {
        animator.Play("Jump");
        Time.timeScale = .5f;
        controlMode = CONTROLMODE.NONE;
        transform.parent = null;
        rig.isKinematic = false;
        rig.useGravity = true;
        rig.drag = 0.5f;
        rig.velocity = (transform.forward + Vector3.up * 1.5f) * waterJumpVelocity;
        gameController.CameraJump();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Finish"))
        {
            JumpInWater();
            confettiParticles.Play();
        }
        else if (other.CompareTag("Water"))
        {
            print("triggerEnter");
            gameController.SetLevelComplete();
            Time.timeScale = 1;

            rig.velocity /= 2;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Water"))
        {
            Vector3 position = transform.position;
            // Pulls the height 10% toward 0 each physics step, so a height of 2 becomes 1.8.
            position.y = Mathf.Lerp(position.y, 0, 0.1f);
            transform.position = position;
            bubbleParticles.Stop();
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.transform.CompareTag("Gameover"))
        {
            // This guard makes SetGameover fire once per run, and not at all after the water jump.
            if (controlMode != CONTROLMODE.NONE)
            {
                controlMode = CONTROLMODE.NONE;
                rig.velocity = Vector3.zero;
                gameController.SetGameover();
                animator.Play("Bouee");
            }
        }
    }

    public void Reset()
    {
        // rig is assigned in Start, so a call before Start does nothing.
        if (rig != null)
        {
            confettiParticles.Stop();
            animator.Play("Bouee");
            bubbleParticles.Play();
            rig.isKinematic = true;
            rig.useGravity = false;
            rig.drag = 0;
            transform.SetParent(rotationCenter);
            parentFollower.motion.rotationOffset = Vector3.zero;
            parentFollower.followSpeed = 0;
            parentFollower.SetPercent(initialPercent, false);
            transform.localPosition = initialLocalPos;
            transform.localEulerAngles = Vector3.zero;
            fallingSpeed = initialFallingSpeed;
            controlMode = CONTROLMODE.ROAD;
        }
    }

    public void ChangeColor()
    {
        int index = PlayerPrefs.GetInt("ColorIndex", 0);
        index += 1;
        // Wraps 8 back to 0, so cubeMaterial needs at least nine entries.
        if (index > 8)
        {
            index = 0;
        }
        cube.GetComponent<SkinnedMeshRenderer>().material = cubeMaterial[index];
        PlayerPrefs.SetInt("ColorIndex", index);
        IsUnlock(index);

    }


    public void ChangeColor_left()
    {
        int index = PlayerPrefs.GetInt("ColorIndex", 0);
        index -= 1;
        // Going left from 0 wraps to 8.
        if (index < 0)
        {
            index = 8;
        }
        cube.GetComponent<SkinnedMeshRenderer>().material = cubeMaterial[index];
        PlayerPrefs.SetInt("ColorIndex", index);

        IsUnlock(index);
    }

    private void StartColor()
    {
        cube.GetComponent<SkinnedMeshRenderer>().material = cubeMaterial[PlayerPrefs.GetInt("ColorIndex", 0)];
        IsUnlock(PlayerPrefs.GetInt("ColorIndex", 0));
    }

    public void IsUnlock(int index)
    {
        // The flag key is "cubeMaterial" plus the index. Only the value 1 counts as unlocked, and
        // it shows Play and hides the lock.
        if (PlayerPrefs.GetInt("cubeMaterial" + index.ToString(), 0) == 1)
        {
            locked.SetActive(false);
            playBtn.gameObject.SetActive(true);
        }
        else
        {
            locked.SetActive(true);
            playBtn.gameObject.SetActive(false);
        }
    }

    public void UnLockByCoin()
    {
        // An already unlocked skin costs nothing.
        if (PlayerPrefs.GetInt("cubeMaterial" + PlayerPrefs.GetInt("ColorIndex")) == 1)
        {
            return;
        }
        // With 250 coins the purchase leaves 50, refreshes the coin texts and stores the unlock
        // flag for the selected index.
        if (GameController.COINS >= 200)
        {
            GameController.COINS -= 200;
            GameController.instance.UpdateCoinsTexts();
            PlayerPrefs.SetInt("cubeMaterial" + PlayerPrefs.GetInt("ColorIndex"), 1);
            IsUnlock(PlayerPrefs.GetInt("ColorIndex"));
        }
        else
        {
            string text = "金币不足";
            // If fewer than 200 coins remain, a toast with the text above is shown and nothing is
            // spent.
            service.CallShowToast(text);
            return;
        }
    }
    /// <summary>
    /// ROAD follows the spline, FLY is free flight, and NONE ignores input after the run ends.
    /// </summary>
    enum CONTROLMODE
    {
        ROAD,
        FLY,
        NONE
    };

    [Header(" Managers ")]
    public GameController gameController;

    [Header(" Rotation Settings ")]
    public Transform rotationCenter;
    public float maxAngle;
    public float moveSpeedCoef;
    public float flyingRotationCoef;

    Vector3 slidePressedPos;
    Vector3 slideReleasedPos;


    //Movement Variables
    float pressedRot;
    /// <summary>
    /// This takes the y component of the rotation quaternion, not an angle in degrees.
    /// </summary>
    float flyingPressedRot;
    public SplineFollower parentFollower;
    public float flySpeed;
    public float fallingSpeed;
    public float fallingSpeedIncreaseCoef;
    float initialFallingSpeed;
    CONTROLMODE controlMode;
    Rigidbody rig;
    Vector3 initialLocalPos;

    [Header(" Projector ")]
    public SplineProjector projector;
    /// <summary>
    /// This is the spline percent captured in Start, which Reset returns the follower to.
    /// </summary>
    double initialPercent;

    [Header(" Conditions ")]
    bool canCheckRoad;

    [Header(" Water Jump ")]
    public float waterJumpVelocity;

    [Header(" Animations ")]
    public Animator animator;
    public ParticleSystem bubbleParticles;
    public ParticleSystem confettiParticles;
}
