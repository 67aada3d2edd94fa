/*
 * Spawns one clickable letter button per character of Word and checks taps against the word in
 * spelling order. Awake copies and shuffles the sequence positions, and Init must be called after
 * Word is set. Init starts a coroutine chain that places one letter every 0.2 s. A correct tap
 * updates the shared SequenceGame state, advances CurrentWordIndex and removes the button; a wrong
 * tap resets the combo and flashes the wrong panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SequenceWordInit : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static SequenceWordInit Instance;

    //单词
    public string Word=string.Empty;

    //用户输入的位置，当前字母的位置，用户点中一个就加一，用来判断正误；
    private int CurrentWordIndex = 0;

    //计数器，用来按照顺序实例化出单词的字母；
    private int InitIndex = 0;

    //ui实例化的位置
    public List<Vector2> instantitedPos;

    void Awake()
    {
        //初始化
        Instance = this;


        // Copied into a new list, so the RemoveAt calls in WaitToInit shrink only this copy.
        instantitedPos = new List<Vector2>(GameInitSingleton.Instance.GetSequencePos());
        RandomPos();
    }

    //打乱ui实例化的位置
    void RandomPos()
    {
        //打乱位置的次数
        int times = 100;
        // Makes 100 random pair swaps; a round that draws the same index twice leaves the list
        // unchanged.
        for (int i = 0; i < times; i++)
        {
            int FirstIndex = UnityEngine.Random.Range(0, instantitedPos.Count);
            int SecondIndex = UnityEngine.Random.Range(0, instantitedPos.Count);
            Vector2 temp = instantitedPos[FirstIndex];
            instantitedPos[FirstIndex] = instantitedPos[SecondIndex];
            instantitedPos[SecondIndex] = temp;
        }
    }

    public void Init()
    {
        //依次生成单词的字母
        StartCoroutine("WaitToInit");
    }

    IEnumerator WaitToInit()
    {
        yield return  new WaitForSeconds(.2f);

        GameObject letterPrefab=(GameObject)Resources.Load("Prefabs/SequenceLetters");
        GameObject instantiatedGo = (GameObject)Instantiate(letterPrefab);
        instantiatedGo.transform.parent = GameObject.Find("UI Root/Camera/Top").transform;
        instantiatedGo.transform.localScale = new Vector3(1.2f,1.2f,1.2f);

        int RandomIndex = UnityEngine.Random.Range(0, instantitedPos.Count - 1);

        instantiatedGo.transform.localPosition =instantitedPos[RandomIndex];
        // Removing the used position keeps later letters from landing on the same spot.
        instantitedPos.RemoveAt(RandomIndex);

        //得到点击事件
        UIEventListener.Get(instantiatedGo).onClick = WordButtonDown;

        //初始化Label
        instantiatedGo.GetComponentInChildren<UILabel>().text = Word.Substring(InitIndex, 1);

        // The coroutine restarts itself once per remaining letter. For "cat", letters spawn at
        // InitIndex 0, 1 and 2, and at 2 the test 2 < 2 fails, so the chain stops.
        if (InitIndex < Word.Length - 1)
        {
            InitIndex++;
            StartCoroutine("WaitToInit");
        }
 
    }
 
    void WordButtonDown(GameObject Button)
    {
        //得到按钮上的字母
        string buttonContent = Button.GetComponentInChildren<UILabel>().text;
        // The comparison is on label text, so in a word with a repeated letter either matching
        // button is accepted.
        if (buttonContent == Word.Substring(CurrentWordIndex, 1))
        {
            // A letter counts once: it takes no more taps while it fades out.
            UIEventListener.Get(Button).onClick = null;

            // Converts the tap's screen position through the UI camera, so the combo effect
            // appears where the player touched.
            SequenceGame.Instance.CurrentPos = SequenceGame.Instance._UICamera.ScreenToWorldPoint(Input.mousePosition);

            //生成Effect粒子
            GameObject effect = Instantiate(Resources.Load("Prefabs/ComboEffect" + SequenceGame.Instance.CurrentComboEffect.ToString()), SequenceGame.Instance.CurrentPos, transform.rotation) as GameObject;
            //设置Effect的父节点
            effect.transform.parent = SequenceGame.Instance.EffectParent;
            //还原scale
            effect.transform.localScale = new Vector3(1, 1, 1);

            //判断用户输入结果显示
            SequenceGame.Instance.TypeLabel.text += buttonContent;

            //增加Combo
            SequenceGame.Instance.Combo++;

            SequenceGame.Instance.ButtonAudioSource.clip = (AudioClip)Resources.Load("CommonSound/" + SequenceGame.Instance.ButtonAudioClip);
            SequenceGame.Instance.ButtonAudioSource.Play();

            SequenceGame.Instance.Score += SequenceGame.Instance.BonusScore;
            // On the last letter the index is not advanced, and the finish sound plays before Next
            // is called.
            if (CurrentWordIndex == Word.Length - 1)
            {

                SequenceGame.Instance.ButtonAudioSource.clip = (AudioClip)Resources.Load("CommonSound/中翻英拼字完成");
                SequenceGame.Instance.ButtonAudioSource.Play();
                //点对最后一个字母了
                FinishedWord();
            }
            else
            {
                CurrentWordIndex++;
            }

            if (SequenceGame.Instance.isPlayTween)
            {
                // The first TweenScale drives the letter's scale-out and the second one the
                // optional circle effect.
                TweenScale[] ArrTweenScale= Button.GetComponentsInChildren<TweenScale>();

                ArrTweenScale[0].to = SequenceGame.Instance.AlphaScaleEffectTo;
                ArrTweenScale[0].Play(true);

                //注册TweenScale的播放完毕的事件
                var eventDelegate = new EventDelegate(this, "TweenFinishde");
                // The delegate is bound by method name, and this parameter passes the tapped
                // button, so TweenFinishde destroys that button once the scale tween ends.
                eventDelegate.parameters[0].obj = Button;
                ArrTweenScale[0].onFinished.Add(eventDelegate);
                
                //字母消失的特效
                Button.GetComponentInChildren<TweenAlpha>().Play(true);

                if (SequenceGame.Instance.isPlayCircle)
                {
                    //按钮特效
                    ArrTweenScale[1].to = SequenceGame.Instance.AlphaScaleCircleTo;
                    ArrTweenScale[1].Play(true);
                }
            }
            else
            {
                // With tweens off, the button is destroyed at once.
                TweenFinishde(Button);
            }
        }
        else
        {
            WrongAnswer();
        }
        
    }

    /// <summary>
    /// 完成单词的拼写
    /// </summary>
    void FinishedWord()
    {
        //显示下一个单词/恭喜
        SequenceGame.Instance.Next();
    }

    /// <summary>
    /// 错误的响应
    /// </summary>
    void WrongAnswer()
    {
        SequenceGame.Instance.WrongPanel.SetActive(true);
        SequenceGame.Instance.WrongAudioSource.Play();
        // Any wrong tap zeroes the combo, whatever its count.
        SequenceGame.Instance.Combo=0;
        StartCoroutine("WrongEffect");
    }

    void TweenFinishde(GameObject button)
    {
        //销毁对象
        Destroy(button);
    }

    IEnumerator WrongEffect()
    {
        //手机振动
        Handheld.Vibrate();

        // The wrong panel stays visible for half a second after the vibration.
        yield return new WaitForSeconds(.5f);

        SequenceGame.Instance.WrongPanel.SetActive(false);
    }
}
