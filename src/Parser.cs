using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Parser
{
    public static string[] script = null;
    public static int ptr = 0;
    public static bool IsFinish = true;

    // Script Kind
    public enum ScriptKind
    {
        None,           // None
        Empty,          // Empty
        dialog_action,  // 对话框操作
        profile,        // 档案更新
        dialog,         // 对话
        audio,          // 音频操作
        background      // 背景操作
    }

    // String To Script Kind
    public static ScriptKind ToScriptKind(string s)
    {
        // Delete Left And Right BlankSpace
        s = s.Trim();

        // Default Value
        ScriptKind kind = ScriptKind.None;

        // Try To Convert
        try
        {
            kind = (ScriptKind)System.Enum.Parse(typeof(ScriptKind), s);
        }
        catch (System.Exception)
        {
            // when s is "", Return Empty, else return None.
            if (s == "")
            {
                kind = ScriptKind.Empty;
            }
            else
            {
                kind = ScriptKind.None;
            }
        }
        return kind;
    }

    // Load Script From Somewhere
    public static void Load(string path)
    {
        script = ResManager.LoadCSV(path).text.Split('\n');
        ptr = 0;

        // Pause World
        Signal.SetSingal("ACTIONPAUSE", true);

        // Not Finish
        IsFinish = false;
    }

    // Get A Line Of Script
    public static string GetScript()
    {
        // Return Null If End
        if(ptr >= script.Length)
        {
            return null;
        }

        // Return Current Script
        return script[ptr++];
    }

    // Set ptr
    public static void SetPtr(int x) { ptr = x; }

    // Get Script Kind Of A Line
    public static ScriptKind GetScriptKind(string str)
    {
        // Split By ","
        string[] s = str.Split(',');

        // Return Script Kind
        return ToScriptKind(s[0]);
    }

    // Del Char In A Specified String
    public static string DelChar(string s, int[] removePosition)
    {
        int length = s.Length;
        char[] sChar = new char[length];
        int count = 0;
        for (int i = 0; i < s.Length; i++)
        {
            if (System.Array.IndexOf(removePosition, i) < 0)
            {
                sChar[count++] = s[i];
            }
        }
        return new string(sChar, 0, count);
    }

    // Normalised A Paragragh
    public static string StringNormalized(string s)
    {
        // Return If s Is Null
        if (s == null)
        {
            return null;
        }

        // Delete Left And Right BlankSpace
        s = s.Trim();

        // Caculate Length
        int length = s.Length;

        List<int> list = new List<int>();

        // Iterate All Char
        for (int i = 0; i < length; ++i)
        {
            int j = i + 1;

            // whether s[i] is '\' and s[i+1] is '"'
            if (s[i] == '\\' && j < length && s[j] == '"')
            {
                // i is posiition
                list.Add(i);
            }

            if (i == 0 && s[i] == '"')
            {
                list.Add(i);
            }

            if (j == length - 1 && s[j] == '"' && s[i] != '\\')
            {
                list.Add(j);
            }
        }

        // Don't Consider Sub '"' Which is like s="AA"BB"CC"
        s = DelChar(s, list.ToArray());

        return s;
    }

    // Split s by ","
    public static string[] GetPara(string s)
    {
        // Return Null If String Is Null
        if (s == null)
        {
            return null;
        }

        // Parameter Buffer
        List<string> list = new List<string>();

        // Divide ("\"{Here Is No \" And ,}\"") Is Disabled
        int isInString = 0;

        // Iterate All Char
        int leftEdge = 0, spCommon = 0;
        for (int i = 0; i < s.Length; ++i)
        {
            // Update Flag When Encounter " Without \ In Front Of It
            if (s[i] == '"')
            {
                if (i == 0 || s[i - 1] != '\\')
                {
                    isInString ^= 1;
                }
            }

            // Split When Encounter , When Not In String
            if (s[i] == ',' && isInString == 0)
            {
                spCommon = i;
                list.Add(s.Substring(leftEdge, spCommon - leftEdge));
                leftEdge = spCommon + 1;
            }
        }

        // Add Last Parameter
        list.Add(s.Substring(leftEdge, s.Length - leftEdge));

        // Normalized
        for (int i = 0; i < list.Count; ++i)
        {
            list[i] = StringNormalized(list[i]);

            list[i] = list[i].Trim();

            // For Easier Test
            if (list[i] == "")
            {
                list[i] = null;
            }
        }

        return list.ToArray();
    }

    // Get A Null Or String Array
    public static string[] GetDialogText(string s)
    {
        // Return Null When String Is Null
        if (s == null)
        {
            return null;
        }

        // Divide s By |
        string[] script = s.Split('|');

        // Translate
        for (int i = 0; i < script.Length; ++i)
        {
            script[i] = StringNormalized(script[i]);

            script[i] = script[i].Trim();

            // For Easier Test
            if (script[i] == "")
            {
                script[i] = null;
            }
        }

        // Return Handled Script
        return script;
    }

    // Se : dialog, start
    public static void DoDialogAction(string s)
    {
        string[] para = GetPara(s);

        // start
        if (int.Parse(para[1]) == 1)
        {
            Dialog.Open((int.Parse(para[2]) != 0));
        }

        // end
        else
        {
            Dialog.Close();
        }
    }

    // Se : profile, who, look, SpeedMode
    public static void DoProfile(string s)
    {
        string[] para = GetPara(s);

        // Get Parameter From para
        string Who = para[1];
        string Look = para[2];
        Dialog.SpeedMode Speed = Dialog.SpeedMode.MEDIUM;
        if (para[3] != null)
        {
            Speed = (Dialog.SpeedMode)System.Enum.Parse(typeof(Dialog.SpeedMode), para[3]);
        }

        // Call Dialog.LoadProfile
        Dialog.LoadProfile(Who, Look, Speed);
    }

    // Se : dialog, text|text|text|text...
    public static void DoDialog(string s)
    {
        // parameter
        string[] para = GetPara(s);

        // text
        Dialog.ShowText(GetDialogText(para[1]), false);
    }

    // Do Pre Dialog Immediately
    public static void DoPreDialogImmediately()
    {
        // Call Dialog Immediately
        Dialog.ShowPreTextImmediately();
    }

    // Se : audio, open?, audioPath, loop, fadein.
    public static void DoAudio(string s)
    {
        // parameter
        string[] para = GetPara(s);

        // Start
        if (int.Parse(para[1]) == 1)
        {
            Audio.StartAudio(para[2], int.Parse(para[3]) == 1, int.Parse(para[4]) == 1);
        }

        // End
        else
        {
            Audio.EndAudio(para[2], int.Parse(para[3]) == 1);
        }
    }

    // Se : background, open?, backgroundPath.
    public static void DoBackground(string s)
    {
        // parameter
        string[] para = GetPara(s);

        // Start
        if (int.Parse(para[1]) == 1)
        {
            Background.Open(para[2]);
        }

        // End
        else
        {
            Background.Close();
        }
    }

    // Ignore Or Call Signal
    public static bool SignalProcessing()
    {
        if (Signal.GLOBALPAUSE == true)
        {
            return true;
        }
        else if (Signal.NEEDCLICK == true)
        {
            // Space Or Click Outside Buttons
            if (Input.GetKeyDown(KeyCode.Space) || 
                (Input.GetMouseButtonDown(0) && !Signal.IsMouseOnUI<Button>()))
            {
                // Script Is Now In Dialog
                if (Dialog.IsDialogBusy())
                {
                    // Display Pre Text Immediately
                    DoPreDialogImmediately();
                    return true;
                }

                // NEED CLICK Off
                Signal.SetSingal("NEEDCLICK", false);
            }
            return true;
        }

        return false;
    }

    // Script Parser
    public static void Run()
    {
        // Signal And Pause Processing
        if (SignalProcessing() == true)
        {
            return;
        }

        // Buffer
        string s = null;

        // Not End
        if ((s = GetScript()) != null)
        {
            Debug.Log(s);

            // Get Function
            ScriptKind kind = GetScriptKind(s);
            switch (kind)
            {
                case ScriptKind.Empty:
                    // Do Nothing
                    break;
                case ScriptKind.dialog_action:
                    DoDialogAction(s);
                    break;
                case ScriptKind.profile:
                    DoProfile(s);
                    break;
                case ScriptKind.dialog:
                    DoDialog(s);
                    break;
                case ScriptKind.audio:
                    DoAudio(s);
                    break;
                case ScriptKind.background:
                    DoBackground(s);
                    break;
                case ScriptKind.None:
                    Debug.Log("Compile Error On Line: " + ptr.ToString());
                    break;
            }
        }

        // Else Parser Is Finish
        else
        {
            // Is Finish On
            IsFinish = true;

            // UnPause World With Delay
            Signal.SetSingal("ACTIONPAUSE", false, 1.0f);
        }
    }
}
