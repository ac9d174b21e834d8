/*
 * Builds a prize wheel from serialized reward entries, spins it to a randomly chosen reward, then
 * shows that reward and flies coins to a target. Start gives each reward its cumulative start
 * fraction, adds one segment and one divider per reward under the rotating base, and wires the
 * buttons. A spin press goes through StartSssR, which either calls a camera service or spins
 * directly. SpinRoulette draws one random value, finds the matching reward range, and tweens the
 * wheel into that reward's slice. When the tween ends, ShowButtonAnimation displays the reward and
 * restores the buttons while the reward's UnityEvent runs.
 */
using System;
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RouletteUI_water : MonoBehaviour
{
    [Serializable]
    public class RewardData
    {
        /// <summary>
        /// Range from 0.0 to 1.0 
        /// </summary>
        public float probability;

        public string text;

        public string subText;

        public Sprite icon;

        public Color baseColor;

        public Color textColor;

        public RoulettePart_water PartBasePrefab;

        public UnityEvent action;

        /// <summary>
        /// Set in Start to the sum of all earlier entries' probabilities, so probabilities 0.5,
        /// 0.3, 0.2 give 0, 0.5 and 0.8; it is not serialized and is recomputed each run.
        /// </summary>
        [NonSerialized] public float accumulationProb;
    }
    
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one reached through this field.
    /// </summary>
    public static RouletteUI_water instance;
    public GameObject coinsPrefab;
    public Transform targetPos;
    [SerializeField] private Button StartSpinButton;
    [SerializeField] private Button BackButton;
    [SerializeField] private Transform rouletteRotaterBase;
    [SerializeField] private Image roulettePartitionPrefab;
    [SerializeField] private Transform RewardViewBase;
    [SerializeField] private Transform RewardViewLight;
    [SerializeField] private Image RewardViewIcon;
    [SerializeField] private Text RewardViewName;
    [SerializeField] UnityAction test;
    [SerializeField] private RewardData[] rewards;

    private Coroutine buttonAnimationCoroutine;

    void Awake()
    {
        instance = this;
    }
    
    private void Start()
    {
        gameObject.SetActive(true);

        BackButton.gameObject.SetActive(true);
        StartSpinButton.gameObject.SetActive(false);
        RewardViewBase.gameObject.SetActive(false);
        StartCoroutine(ShowStartButtonAnimation());
        StartSpinButton.onClick.AddListener(() =>
        {
            StartSssR();
        });
             
        BackButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

        var accumulativeProb = 0.0f;
        for (var i = 0; i < rewards.Length; i++)
        {
            rewards[i].accumulationProb = accumulativeProb;
            accumulativeProb += rewards[i].probability;
        }
        
        foreach (var reward in rewards)
        {
            var part = Instantiate(reward.PartBasePrefab, rouletteRotaterBase);
            part.gameObject.SetActive(true);
            part.Set(reward);
        }

        foreach (var reward in rewards)
        {
            var partition = Instantiate(roulettePartitionPrefab, rouletteRotaterBase);
            partition.gameObject.SetActive(true);
            // The divider turns by negative z to the reward's start fraction, so a start of 0.5
            // puts it at -180 degrees.
            partition.transform.localRotation = Quaternion.Euler(0, 0, -reward.accumulationProb * 360.0f);
        }
    }
    
    public void StartSssR()
    {
        // A value of 1 hands off to the camera's Service_water with 16, 0 spins at once, and any
        // other value does nothing.
        if (GlobalValue.VideoAppear == 1)
        {
            (GameObject.Find("Main Camera")).GetComponent<Service_water>().CallVideo(16);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            StartSpinRoulette();
        }
    }

    public void StartSpinRoulette()
    {
        BackButton.gameObject.SetActive(false);
        // The button takes no second press while it slides out; it takes presses again when it returns.
        StartSpinButton.interactable = false;
            
        // Stops a reward display still in progress, so it cannot re-enable the buttons in the
        // middle of this spin.
        if (buttonAnimationCoroutine != null)
        {
            StopCoroutine(buttonAnimationCoroutine);
        }

        RewardViewBase.gameObject.SetActive(false);
        // Slides the button 600 units down; ShowButtonAnimation moves it back up by the same
        // amount.
        StartSpinButton.transform.DOLocalMoveY(-600f,
            0.8f).SetRelative()
            .SetEase(Ease.InBack)
            .OnComplete(() =>
            {
                StartSpinButton.gameObject.SetActive(false);
            });

        SpinRoulette();
    }

    private void SpinRoulette()
    {
        // Calculate reward
        float probability = UnityEngine.Random.value;
        // Takes the first reward whose cumulative end reaches the drawn value; with 0.5, 0.3, 0.2
        // and a value of 0.65, the second reward (end 0.8) wins. If the probabilities sum below
        // the value, nothing matches and the first reward is used.
        RewardData reward = rewards.FirstOrDefault(r => r.accumulationProb + r.probability >= probability);
        if (reward == null)
        {
            reward = rewards[0];
        }

        float startAngle = reward.accumulationProb * 360.0f;
        float angleRange = reward.probability * 360.0f;
        int spinCount = UnityEngine.Random.Range(12, 18);
        // The stop angle is 12 to 17 full turns (Range excludes 18) plus a point between 10% and
        // 90% of the slice, which keeps it off the dividers. With a start of 180, a range of 108,
        // a random 0.5 and 12 turns, this gives 4320 + 234 = 4554.
        float endAngle = spinCount * 360 + UnityEngine.Mathf.Lerp(startAngle, startAngle + angleRange, UnityEngine.Random.value * 0.8f + 0.1f);

        // Spin Roulette

        float angle = rouletteRotaterBase.localRotation.eulerAngles.z;
        // Two tweens share angle: the first speeds up to 40% of the target in 1.4 s, and the
        // second waits 1.4 s and then eases out to the target over 7 s. Reading the current z
        // means a new spin continues from where the wheel rests.
        DOTween.To(() => angle, n =>
        {
            angle = n;
            rouletteRotaterBase.localRotation = Quaternion.Euler(0, 0, n);
        }, endAngle * 0.4f, 1.4f).SetEase(Ease.InQuad);
        DOTween.To(() => angle, n =>
        {
            angle = n;
            rouletteRotaterBase.localRotation = Quaternion.Euler(0, 0, n);
            
        }, endAngle, 7f).SetEase(Ease.OutExpo).SetDelay(1.4f).OnComplete(() =>
        {
            buttonAnimationCoroutine = StartCoroutine(ShowButtonAnimation(reward));
            reward.action.Invoke();
        });
    }

    private IEnumerator ShowStartButtonAnimation()
    {
        yield return new WaitForSeconds(0.4f);
        StartSpinButton.gameObject.SetActive(true);
        // Drops the button 80 units and tweens it back up 80, so it rises into its placed
        // position.
        StartSpinButton.transform.localPosition -= Vector3.up * 80.0f;
        StartSpinButton.transform.DOLocalMoveY(80, 0.8f).SetRelative().SetEase(Ease.OutBack);
    }
    
    private IEnumerator ShowButtonAnimation(RewardData reward)
    {
        RewardViewIcon.sprite = reward.icon;
        RewardViewIcon.gameObject.SetActive(false);
        // Writes subText, then a space only when subText is not empty, then text.
        RewardViewName.text = reward.subText + (String.IsNullOrEmpty(reward.subText) ? string.Empty : " ") + reward.text;
        RewardViewBase.gameObject.SetActive(true);
        RewardViewIcon.gameObject.SetActive(true);

        // Creates four coins 0.08 world units above, below, right and left of the reward view, as
        // children of it.
        GameObject coin4 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x, RewardViewBase.position.y + 0.08f, 0.0f), Quaternion.Euler(0f, 0f, 0f), RewardViewBase);
        GameObject coin3 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x, RewardViewBase.position.y - 0.08f, 0.0f), Quaternion.Euler(0f, 0f, 0f), RewardViewBase);
        GameObject coin2 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x + 0.08f, RewardViewBase.position.y, 0.0f), Quaternion.Euler(0f, 0f, 0f), RewardViewBase);
        GameObject coin1 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x - 0.08f, RewardViewBase.position.y, 0.0f), Quaternion.Euler(0f, 0f, 0f), RewardViewBase);
        
        yield return new WaitForSeconds(1.0f);
        // Staggered durations of 0.9 to 1.8 s send the coins to the target one after another; each
        // coin is destroyed on arrival, within the 2 s wait.
        coin1.transform.DOMove(targetPos.position, 0.9f).OnComplete(() => { Destroy(coin1); });
        coin2.transform.DOMove(targetPos.position, 1.3f).OnComplete(() => { Destroy(coin2); });
        coin3.transform.DOMove(targetPos.position, 1.6f).OnComplete(() => { Destroy(coin3); });
        coin4.transform.DOMove(targetPos.position, 1.8f).OnComplete(() => { Destroy(coin4); });
        yield return new WaitForSeconds(2.0f);
        RewardViewBase.gameObject.SetActive(false);
        // Undoes the 600-unit slide-out and makes the button take presses again.
        StartSpinButton.transform.
            DOLocalMoveY(600f, 0.8f).SetRelative()
            .SetEase(Ease.InBack);
        StartSpinButton.gameObject.SetActive(true);
        StartSpinButton.interactable = true;
        BackButton.gameObject.SetActive(true);
        buttonAnimationCoroutine = null;
    }

    public void RewardOfAddCoinsOne()
    {
        // Adds 100 to the stored coins value (GetInt returns 0 when the key is missing) and shows
        // the new total.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
        TotalCoins.instance.totalcoins.text = (PlayerPrefs.GetInt("coins")).ToString();
    }
    
    public void RewardOfAddCoinsTwo()
    {
        // Same as the first reward, with 200 coins.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 200);
        TotalCoins.instance.totalcoins.text = (PlayerPrefs.GetInt("coins")).ToString();
    }
    
    public void RewardOfAddCoinsThree()
    {
        // Same as the first reward, with 300 coins.
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
        TotalCoins.instance.totalcoins.text = (PlayerPrefs.GetInt("coins")).ToString();
    }
}
