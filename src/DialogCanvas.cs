/*
 * Draws one dialog box. LoadProfile sets the speaker label and portrait and picks which text field
 * receives output. ShowText then either writes all the text at once or starts a coroutine that
 * types it character by character. While that coroutine runs, a static flag reports busy, and
 * ShowPreTextImmediately stops it and prints totalText. LoadProfile must run before ShowText,
 * since DialogText is only assigned there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogCanvas: BaseCanvas
{
    Text SpeakerText;
    Text DialogText;
    Image Avatar;
    public string totalText;
    public const int FontSize = 60;
    /// <summary>
    /// Static, so the speed from the last LoadProfile is shared by every instance and read by the
    /// typing coroutine.
    /// </summary>
    public static Dialog.SpeedMode Speed = Dialog.SpeedMode.MEDIUM;
    Coroutine DialogCoroutine;
    
    public override void OnInit()
    {
        skinPath = "Canvas/DialogCanvas";
    }

    public void LoadProfile(string speaker=null, string avatarPath=null, Dialog.SpeedMode speed=Dialog.SpeedMode.MEDIUM)
    {
        if(speaker!=null)
        {
            if(SpeakerText!=null)
            {
                SpeakerText.text="";
            }
            SpeakerText=skin.transform.Find("SpeakerText").GetComponent<Text>();
            SpeakerText.fontSize = FontSize;
            SpeakerText.color = Color.white;
            SpeakerText.text=speaker;
        }
        else
        {
            if(SpeakerText!=null)
            {
                SpeakerText.text="";
            }
            SpeakerText=null;
        }

        Avatar=skin.transform.Find("Avatar").GetComponent<Image>();
        // With a portrait, the image is made opaque and output moves to the field beside it;
        // without one, the image is made clear and the other field is used. The old field is
        // emptied first so no text lingers where it is no longer written.
        if(avatarPath!=null)
        {
            Avatar.sprite=ResManager.LoadSprite(avatarPath);
            Avatar.color=Color.white;
            if(DialogText!=null)
            {
                DialogText.text="";
            }
            DialogText=skin.transform.Find("DialogTextWithAvatar").GetComponent<Text>();
        }
        else
        {
            Avatar.color=Color.clear;
            if(DialogText!=null)
            {
                DialogText.text="";
            }
            DialogText=skin.transform.Find("DialogTextWithoutAvatar").GetComponent<Text>();
        }
        
        Speed = speed;

    }

    /// <summary>
    /// Static and shared across instances; set while a typing coroutine runs, and cleared when it
    /// ends or is cut short.
    /// </summary>
    static bool RunningShowTextGradually = false;
    public IEnumerator ShowTextGradually(string[] text)
    {
        RunningShowTextGradually = true;
        string nowText = "";
        for(int i=0; i<text.Length; ++ i)
        {
            if(text[i]==null)
            {
                continue;
            }
            for(int j = 0; j < text[i].Length; ++j)
            {
                // A colour tag is appended as one group, so a half-written tag is never displayed.
                // If the opening tag is not directly followed by a closing tag, tags are inserted
                // into text[i], which edits the caller's array in place.
                if(j+7<=text[i].Length&&text[i].Substring(j,7)=="<color=")
                {
                    for(int a=7; a<text[i].Length; ++a)
                    {
                        if(text[i][j+a-1]=='>')
                        {
                            string openTag=text[i].Substring(j,a);
                            string closeTag="</color>";
                            if(text[i].Substring(j+a+1,closeTag.Length)!=closeTag)
                            {
                                text[i]=text[i].Insert(j+a+1,openTag);
                                text[i]=text[i].Insert(j+a+1,closeTag);
                            }
                            nowText+=text[i].Substring(j,openTag.Length+closeTag.Length+1);
                            j+=openTag.Length+closeTag.Length;
                            break;
                        }
                    }
                }
                else
                {
                    nowText += text[i][j];
                }
                DialogText.fontSize = FontSize;
                DialogText.color = Color.white;
                DialogText.text = nowText;
                // Typing waits here, checking once per frame, while the global pause signal is
                // set.
                while (Signal.GLOBALPAUSE)
                {
                    yield return null;
                }
                // There is no wait after the last character of an entry; between entries DelayTime
                // is used instead.
                if(j!=text[i].Length-1)
                {
                    switch (Speed)
                    {
                        case Dialog.SpeedMode.VERYSLOW:
                            yield return new WaitForSeconds(Dialog.VerySlowSpeed);
                            break;
                        case Dialog.SpeedMode.SLOW:
                            yield return new WaitForSeconds(Dialog.SlowSpeed);
                            break;
                        case Dialog.SpeedMode.MEDIUM:
                            yield return new WaitForSeconds(Dialog.MediumSpeed);
                            break;
                        case Dialog.SpeedMode.FAST:
                            yield return new WaitForSeconds(Dialog.FastSpeed);
                            break;
                        case Dialog.SpeedMode.VERYFAST:
                            yield return new WaitForSeconds(Dialog.VeryFastSpeed);
                            break;
                        default:
                            Debug.Log("Error: this SpeedMode enum value is invalid");
                            break;
                    }
                }
            }
            // For example, three plain 10-character entries at MEDIUM wait 3×9×0.05 + 2×0.5 = 2.35
            // seconds in total.
            if(i!=text.Length-1)
            {
                yield return new WaitForSeconds(Dialog.DelayTime);
            }
        }
        RunningShowTextGradually = false;
    }

    public void ShowText(string[] text=null, bool Immediately = false)
    {
        // A null array changes nothing and leaves the previous text and busy state in place.
        if(text==null){
            return;
        }
        // Joins every non-null entry with no separator, giving the full text that
        // ShowPreTextImmediately prints.
        totalText="";
        for(int i=0; i<text.Length; ++ i )
        {
            if(text[i]==null)
            {
                continue;
            }
            totalText += text[i];
        }
        
        // A typing coroutine from an earlier call is stopped, so only one writes into the field.
        if (DialogCoroutine != null)
        {
            StopCoroutine(DialogCoroutine);
        }

        if (!Immediately)
        {
            // The handle is kept so ShowPreTextImmediately can stop this coroutine.
            DialogCoroutine = StartCoroutine("ShowTextGradually", text);
        }
        else
        {
            RunningShowTextGradually = false;
            DialogText.fontSize = FontSize;
            DialogText.color = Color.white;
            DialogText.text = totalText;
        }
    }

    public void ShowPreTextImmediately()
    {
        // Ends typing early: stops the stored coroutine, clears the busy flag and shows all of
        // totalText.
        StopCoroutine(DialogCoroutine);
        RunningShowTextGradually = false;
        DialogText.fontSize = FontSize;
        DialogText.color = Color.white;
        DialogText.text = totalText;
    }
    public bool IsDialogCanvasBusy()
    {
        return RunningShowTextGradually;
    }
}
