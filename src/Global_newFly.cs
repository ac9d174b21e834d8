/*
 * Runs one round of the sliding race scene: it resets the shared static race state, lets the
 * player pick a random or typed name and swap the rider model, then starts every racer at once.
 * Its static fields are state other scripts share, such as the kill count raised by
 * KillOtherPlayer and the finish place read by YouAre. A round goes Start, then the name and
 * character buttons, then StartTheGame, and mm reloads the scene for the next round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Dreamteck.Splines;
using UnityEngine.Timeline;

public class Global_newFly : MonoBehaviour
{
    Service service;
    public static bool PlayerInsideTheSlide = true;

    /// <summary>
    /// Number of AI racers knocked out this round; raised by KillOtherPlayer and set back to zero
    /// in Start.
    /// </summary>
    public static int Killed;
    public GameObject KillText;

    public GameObject mam;
    public static bool applyforce;

    public static float fallingSpeed;

    public float SlidingSpeed;
    public static int PlayerFinished;
    public static int OurPlayerFinishLvl;

    public static bool GameStarted;
    public GameObject SplineFollowerObject;
    public GameObject UiObject;
    public GameObject newCamPos;

    public GameObject Women;
    public GameObject Man;

    public GameObject OurPlayerName;
    public Text Name;

    /// <summary>
    /// Colours for tinting the rider's float; must hold at least one entry, since an empty list
    /// makes BuoyColor[0] throw.
    /// </summary>
    public List<Color> BuoyColor;

    public GameObject FinishedPos;

    public GameObject Btn1;
    public GameObject Btn2;

    
    void Start()
    {
         service = GetComponent<Service>();
        // The two buttons follow GlobalValue.VideoAppear: 1 shows them, 0 hides them, and any
        // other value leaves them as placed in the scene.
        if (GlobalValue.VideoAppear == 1)
        {
            Btn1.gameObject.SetActive(true);
            Btn2.gameObject.SetActive(true);
        }
        else if (GlobalValue.VideoAppear == 0) 
        {
            Btn1.gameObject.SetActive(false);
            Btn2.gameObject.SetActive(false);
        }
   
        // Static fields survive SceneManager.LoadScene, so they are cleared here for each round;
        // otherwise a reload through mm would carry over the last kill count and started state.
        Killed = 0;
        PlayerFinished = 0;
        PlayerInsideTheSlide = true;
        applyforce = false;
        GameStarted = false;

    }
    public void mm()
    {
        // Stops the confetti through the FinishPointTrigger singleton, then reloads this same
        // scene to restart the round.
        FinishPointTrigger.instance.confettiParticles.Stop();
        SceneManager.LoadScene("NewFlyBoyGirl");
    }
    public void SwitchToWomen()
    {
        // The rider sits two children deep under the spline follower; a new copy of its material
        // is assigned before tinting, so the random colour goes to this renderer's own material.
        SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material = new Material(SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material);
        int i = Random.Range(0, BuoyColor.Count);
        SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.color = BuoyColor[i];
        // Child index 2 of that object is removed as the current character, and the chosen prefab
        // is parented in its place; Destroy takes effect at the end of the frame.
        Destroy(SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject);
        GameObject character = Instantiate(Women);
        character.transform.parent = SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).transform;
        if (GlobalValue.VideoAppear == 1)
        {
            GetComponent<Service>().CallVideo(10);
        }
        else if (GlobalValue.VideoAppear == 0)
        {

        }
    }
    public void SwitchToMan()
    {
        SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material = new Material(SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material);
        int i = Random.Range(0, BuoyColor.Count);
        SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.color = BuoyColor[i];
        Destroy(SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).transform.GetChild(2).gameObject);
        GameObject character = Instantiate(Man);
        character.transform.parent = SplineFollowerObject.transform.GetChild(0).transform.GetChild(0).transform;
        if (GlobalValue.VideoAppear == 1)
        {
            GetComponent<Service>().CallVideo(10);
        }
        else if (GlobalValue.VideoAppear == 0)
        {

        }
    }
    public void GetInputName()
    {
        string[] Names =
        {
            "不想长大", "春田花花", "我自豪", "笨蛋", "天使之翼", "小猪猪", "彩虹独角兽", "秀秀", "该死的温柔", "吴一饭", "强迫症患者"
        , "小怪兽", "初夏听雪", "皮皮虾我们走", "雪花姐姐", "果酱吖", "张紫妍", "天使的初吻", "新手上路", "柠檬少女", "狂踩大神", "隐世少年"
        , "漂亮兰兰", "掠夺你的心", "妖精的仆人", "拇指姑娘", "青春不朽", "大学舍友", "冰雪", "天然萌", "独秀", "蚂蚁吃象", "在校学生"
        , "一天一个样", "怪咖", "迪迦奥特曼", "西瓜太郎", "乡镇小青年", "老村长", "一口茅台酒", "低情商男人", "你，是我的人", "可爱污女的萌大叔", "起司猫君"
        , "東方可爱`≧-≦", "呆萌迷糊", "嗨-龙猫", "笨小蛋〞", "≧高冷萌杀手≦", "從未唄超越℡", "竹溪独逸", "Devil邪少", "风随心动", "哥哥很拽", "霸气春哥", "饥渴网恋狗"
        , "该用户已经成仙", "天网恢恢肥而不腻", "鼻涕大佬", "肥趴", "首席养猪执行官", "国际辣条协会会长", "悦悦大哥", "思苦", "江月", "执笔江山", "醉态萌生"
        , "阳光正好只欠拥抱", "迷失了自我", "爱恨都随风", "用余生告别", "小哥哥", "娇软的酷", "另类导师", "宿凌倾", "残影风", "沐云枫", "傲辰夜"
        , "月离沧", "泽千天", "绅士的刺客", "你奈我何", "坦然面对", "深情失套路", "青春不终场", "南境野鬼", "往事干杯", "旧情复燃", "枕边旧宠"
        , "风姿傲骨", "哪个二逼发明了考试", "酷到一无所有", "撩梦首席官", "小野马", "稳场学长", "笙歌歇尽", "口不择言", "深爱醉人", "孤傲像匹狼", "饮尽忌酒"
        , "又酷又帅", "独占尤物", "不用留退路", "手提另类笔", "痴情男痞", "拥友如狗", "请叫我英雄", "樱野猫少女", "贝兰萌雪", "无暇阿萌", "半傻半疯半纯洁"
        , "草莓味甜唇", "甜宠软妹", "几味少女", "调小鱼的小花猫", "澡澡猫会发光", "吱吱兔", "萌萌乖喵兔兔唔", "柠檬味妹纸", "软软可可爱了", "甜度超标", "懒灬猫"
        , "喵咕酱", "软草莓", "初雪未央", "七姑娘", "仙气女孩", "仙女味的小可爱", "粉红酸果酱", "脚踩棉花糖", "幼龄少女", "幼稚园萌小疯", "喝露水长大的仙女"
        , "清晨的小鹿", "海风少女", "月光里", "倒影", "橘子味的香蕉", "萌兔公主", "苩衣慕膤", "茶笺油灯", "西窗过雨", "挽风入耳", "辞半夏"
        , "一笑动君心", "黛尽青丝", "雾影飘渺", "清墨悲秋", "北巷南猫", "花香和花", "彼岸星光ぐ", "清晓花浅笑", "苍行衣", "薄荷初夏╮", "夜雨微澜"
        , "凡尘如梦", "萌雪甜心", "指尖凝香", "一袭可爱风", "南风与猫", "恰似半夏风", "初遇未遇", "搅碎一池星月", "树上猫", "萌动莼喵", "薰衣草得香"
        , "雨歇梧桐泪", "细雨无眠", "哥对爱情过敏", "小瓶盖", "小肥宅", "长的省流量", "美少女壮士", "拯救胡萝卜", "飞吧皮卡丘", "猩猩点灯", "越王够贱"
        , "我胸小随我爸", "萌得无药可救", "心已空、梦已醒", "帅的不敢出门", "囧囧有神", "清白路人", "软嘟嘟", "神经侠侣", "无情的泡面", "标准衰哥"
        };

        // Random.Range with int bounds excludes the upper bound, so i runs from 0 to Names.Length
        // - 1.
        int i = UnityEngine.Random.Range(0, Names.Length);
        // Saved under NameNewFly and then read back, so SetNameAsText shows the same name later;
        // the fallback below is never used here.
        PlayerPrefs.SetString("NameNewFly", Names[i]);
        Name.text = PlayerPrefs.GetString("NameNewFly");
        OurPlayerName.GetComponent<Text>().text = PlayerPrefs.GetString("NameNewFly" , "叫我第一名");
    }
    public void GetInput(string name)
    {
        // An empty entry or a single space falls back to the default name; any other text, even
        // several spaces, is saved unchanged.
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("NameNewFly", "叫我第一名");
        }
        else if (name == " ")
        {
            PlayerPrefs.SetString("NameNewFly", "叫我第一名");
        }
        else
        {
            PlayerPrefs.SetString("NameNewFly", name);
        }

        OurPlayerName.GetComponent<Text>().text = PlayerPrefs.GetString("NameNewFly" , "叫我第一名");
    }
    public void StartTheGame()
    {
        KillText.SetActive(true);

        GameStarted = true;
       // FindGameObjectsWithTag returns only active objects, so AI racers that are inactive now
       // stay still; the player's follower starts in the same frame.
       foreach (GameObject ai in GameObject.FindGameObjectsWithTag("Ai"))
       {
           ai.GetComponent<SplineFollower>().enabled = true;
       }

       SplineFollowerObject.GetComponent<SplineFollower>().enabled = true;
        UiObject.SetActive(false);
        // Any running camera tween is killed first so it cannot fight the new move; the camera
        // reaches newCamPos in 1 second and its rotation in half a second.
        Camera.main.transform.DOKill();
        Camera.main.transform.DOLocalMove(newCamPos.transform.localPosition,1f);
        Camera.main.transform.DOLocalRotate(newCamPos.transform.localRotation.eulerAngles,.5f);
    }
    void Update()
    {
        // Checked every frame, so a change to GlobalValue.VideoAppear during play shows or hides
        // the two buttons at once.
        if (GlobalValue.VideoAppear == 1)
        {
            Btn1.gameObject.SetActive(true);
            Btn2.gameObject.SetActive(true);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            Btn1.gameObject.SetActive(false);
            Btn2.gameObject.SetActive(false);
        }
        
    }
}
