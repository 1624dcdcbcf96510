/*
 * Covers the title screen and the UI systems under it: the main canvas and its buttons, the
 * scripted dialog run by Parser and Script, AudioManager fades, the Signal pause flags, the bag
 * panel and the canvas and panel managers. One test starts the host as a separate dotnet process,
 * feeds it commands on standard input and reads the printed object tree from standard output; the
 * rest act in-process through Do and Program.Visible. Several tests expect the title menu already
 * open with Audio/hello playing, since they click StartButton or read that audio without opening
 * anything first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The title flow, through the objects the host creates and the commands it takes.
public class TitleTests : World
{
    static string DialogText()
    {
        // Reads the dialog box shown without an avatar, the one the main script types into, so
        // text can be compared before and after a pause.
        return Program.Visible("DialogTextWithoutAvatar").GetComponent<Text>().text;
    }

    [Fact]
    public void HostShowsTitleMenuAndExitButtonQuits()
    {
        // Runs this assembly itself as the host so its entry point reads the piped commands;
        // output is read only after the process exits, and the 30 second limit turns a hang into a
        // failure.
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process host = Process.Start(start);
        host.StandardInput.Write("show\nclick RestartButton\nfly\nclick ExitButton\n");
        host.StandardInput.Flush();
        Assert.True(host.WaitForExit(30000));
        string output = host.StandardOutput.ReadToEnd();
        // show prints the tree indented two spaces per level with no panel clone in it;
        // RestartButton prints 继续游戏, the fly command is answered as unknown, and ExitButton ends
        // the process.
        Assert.Contains("  MainCanvas(Clone)\n    StartButton\n    RestartButton\n    SettingButton\n    ExitButton\n", output);
        Assert.DoesNotContain("Panel(Clone)", output);
        Assert.Contains("继续游戏\nunknown command: fly\n", output);
    }

    [Fact]
    public void TitleMenuPlaysLoopedMusicFadingInOverHiddenPanels()
    {
        // Both panels already exist but start hidden at alpha 0.
        Assert.Equal(0, PanelManager.GetPanel("BagPanel").canvasGroup.alpha);
        Assert.Equal(0, PanelManager.GetPanel("PausePanel").canvasGroup.alpha);
        // Stopping hello and reopening MainCanvas restarts it looping and nearly silent, and it
        // fades in to 0.5 within a second.
        AudioManager.StopAudio("Audio/hello", false);
        MainCanvas.Close();
        MainCanvas.Open();
        BaseAudio music = AudioManager.Audio["Audio/hello"];
        Assert.True(music.Channel.loop && music.Channel.volume < 0.05f);
        Do("wait 1");
        Assert.Equal(0.5f, music.Channel.volume, 3);
    }

    [Fact]
    public void StartButtonClosesMenuRunsMainScriptAndOpensExtraCanvas()
    {
        BaseAudio music = AudioManager.Audio["Audio/hello"];
        // Start hides the title buttons, shows PauseButton, loads Game and runs main. hello leaves
        // the Audio table at once, yet its channel keeps fading: between 0.1 and 0.4 after one
        // second and destroyed after about 2.1.
        Do("click StartButton");
        Assert.Null(Program.Visible("StartButton"));
        Assert.NotNull(Program.Visible("PauseButton"));
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Contains("main", Parser.script[2]);
        Assert.False(AudioManager.Audio.ContainsKey("Audio/hello"));
        Do("wait 1");
        Assert.InRange(music.Channel.volume, 0.1f, 0.4f);
        Do("wait 1.1");
        Assert.False(music.Channel);
    }

    [Fact]
    public void DialogTypesTextThatSpaceCompletesAndAClickOffButtonsGoesOn()
    {
        Script.Run("Scripts/test");
        Do("wait 0.06");
        Text text = Program.Visible("DialogTextWithAvatar").GetComponent<Text>();
        Assert.Equal("Guide", Program.Visible("SpeakerText").GetComponent<Text>().text);
        Assert.Equal(Color.white, Program.Visible("Avatar").GetComponent<Image>().color);
        Assert.Equal("H", text.text);
        Assert.True(Signal.ACTIONPAUSE);
        Script.Run("Scripts/main");
        Assert.Equal(3, Parser.ptr);
        Do("key Space");
        Assert.Equal("Helloagain", text.text);
        Do("wait 0.2");
        Assert.Equal(3, Parser.ptr);
        Do("click", "wait 0.02");
        Assert.Equal(4, Parser.ptr);
        Assert.Equal("N", text.text);
        // A finished one-line dialog leaves the dialog not busy. Passing true as the second
        // argument replaces a line still being typed, so abcdef is cut off and xy remains.
        Dialog.ShowText(new[] { "xy" });
        Do("wait 1");
        Assert.Equal(("xy", false), (text.text, Dialog.IsDialogBusy()));
        Dialog.ShowText(new[] { "abcdef" });
        Dialog.ShowText(new[] { "xy" }, true);
        Do("wait 1");
        Assert.Equal("xy", text.text);
    }

    [Fact]
    public void ScriptCommandsPlayAudioOpenBackgroundLogUnknownLinesAndEnd()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Script.Run("Scripts/test");
        foreach (int line in new[] { 5, 6, 7, 11 })
        {
            while (Parser.ptr < line)
            {
                Do("key Space");
            }
            Assert.Equal(line != 11, AudioManager.Audio.ContainsKey("Audio/tp"));
            Assert.Equal(line == 6 || line == 7, CanvasManager.Canvases.ContainsKey("BackgroundCanvas"));
        }
        Console.SetOut(console);
        Assert.Contains("Compile Error On Line: 7", log.ToString());
        Assert.False(CanvasManager.Canvases.ContainsKey("DialogCanvas"));
        Do("wait 0.02");
        // When the script ends ACTIONPAUSE is still set for a moment and clears within a second;
        // Stop on a running script finishes the Parser straight away.
        Assert.True(Parser.IsFinish && Signal.ACTIONPAUSE);
        Do("wait 1");
        Assert.False(Signal.ACTIONPAUSE);
        Script.Run("Scripts/test");
        Script.Stop();
        Assert.True(Parser.IsFinish);
    }

    [Fact]
    public void SettingsSlidersChangeVolumesAndCloseButtonPopsThePanel()
    {
        // Slider values set the volumes directly, move hello's channel to 0.8 at once and appear
        // as whole percentages, 0.8 as 80%.
        Do("click SettingButton", "slide MusicSlider 0.8", "slide SoundSlider 0.3");
        Assert.Equal((0.8f, 0.3f), (AudioManager.MusicVolume, AudioManager.SoundVolume));
        Assert.Equal(0.8f, AudioManager.Audio["Audio/hello"].Channel.volume);
        Assert.Contains("MusicSlider value 0.8\n          Percentage \"80%\"\n        SoundSlider value 0.3\n          Percentage \"30%\"", Engine.Screen());
        // CloseButton pops the settings panel, hiding its sliders and clearing IsActive.
        Do("click CloseButton");
        Assert.Null(Program.Visible("MusicSlider"));
        Assert.False(SettingPanel.IsActive);
    }

    [Fact]
    public void PauseStopsTypingUntilClosedAndMainButtonReturnsToTitle()
    {
        // Pausing 0.1 seconds into the main dialog freezes typing: the text is unchanged half a
        // second later, while slider changes still take effect.
        Do("click StartButton", "wait 0.1", "click PauseButton");
        string typed = DialogText();
        Do("slide MusicSlider 0.7", "wait 0.5");
        Assert.True(Signal.GLOBALPAUSE);
        Assert.Equal(typed, DialogText());
        Assert.Equal(0.7f, AudioManager.MusicVolume);
        // After CloseButton, GLOBALPAUSE still holds at 0.96 seconds and is cleared by 1.06, after
        // which typing resumes.
        Do("click CloseButton");
        Assert.Null(Program.Visible("MainButton"));
        Do("wait 0.96");
        Assert.True(Signal.GLOBALPAUSE);
        Do("wait 0.1");
        Assert.False(Signal.GLOBALPAUSE);
        Assert.NotEqual(typed, DialogText());
        // MainButton returns to the title, ends the script, clears all three flags and leaves
        // hello as the only audio entry.
        Do("click PauseButton", "click MainButton");
        Assert.NotNull(Program.Visible("StartButton"));
        Assert.Null(Program.Visible("PauseButton"));
        Assert.Null(Program.Visible("DialogTextWithoutAvatar"));
        Assert.True(Parser.IsFinish);
        Assert.False(Signal.ACTIONPAUSE || Signal.GLOBALPAUSE || Signal.NEEDCLICK);
        Assert.Equal(new[] { "Audio/hello" }, AudioManager.Audio.Keys);
    }

    [Fact]
    public void BagShowsCountsAndUsesDeletesSelectedItems()
    {
        // Tab is ignored while GLOBALPAUSE is set; without it Tab opens the bag and sets
        // ACTIONPAUSE.
        Signal.SetSingal("GLOBALPAUSE", true);
        Do("key Tab");
        Assert.False(BagPanel.IsActive);
        Signal.SetSingal("GLOBALPAUSE", false);
        Do("key Tab");
        Assert.True(BagPanel.IsActive && Signal.ACTIONPAUSE);
        Assert.Equal(new[] { "药水", "药水2" }, BagPanel.Grids.Select(grid => grid.item.itemName));
        // A count of 2 is shown as text, while the second grid hides its count with a clear color.
        Assert.Equal("2", BagPanel.Grids[0].gridNum.text);
        Assert.Equal(Color.clear, BagPanel.Grids[1].gridNum.color);
        // After clicking the first grid and then the second twice, only the first shows the
        // outline of thickness 30, and Use moves that whole stack of 2 into Arms.
        Do("click GridImage", "click GridImage 2", "click GridImage 2");
        Assert.Equal(30, BagPanel.Grids[0].gridImage.material.GetFloat("_Thickness"));
        Assert.Equal(0, BagPanel.Grids[1].gridImage.material.GetFloat("_Thickness"));
        Do("click UseButton");
        Assert.Equal(("药水", 2), (BagPanel.equipment.Arms.itemName, BagPanel.equipment.Arms.itemNum));
        Assert.Equal(new[] { "药水2" }, BagPanel.bag.itemList.Select(item => item.itemName));
        // Using the remaining item swaps it into Arms and puts the former stack back into the bag
        // with its count of 2.
        Do("click GridImage", "click UseButton");
        Assert.Equal("药水2", BagPanel.equipment.Arms.itemName);
        Assert.Equal(("药水", 2), (BagPanel.bag.itemList[0].itemName, BagPanel.bag.itemList[0].itemNum));
        Do("click GridImage", "wait 0.02");
        // With this item selected CraftButton is not interactable; Delete takes one from the stack
        // and DeleteAll takes the rest.
        Assert.False(Program.Visible("CraftButton").GetComponent<Button>().interactable);
        Do("click DeleteButton");
        Assert.Equal(1, BagPanel.bag.itemList[0].itemNum);
        Do("click GridImage", "click DeleteAllButton");
        Assert.Empty(BagPanel.bag.itemList);
        Do("click CloseButton");
        Assert.False(BagPanel.IsActive || Signal.ACTIONPAUSE);
        Assert.Null(Program.Visible("UseButton"));
    }

    [Fact]
    public void StaminaBarShowsWithTheGameAndKeysChangeItsFill()
    {
        Do("click StartButton");
        Image fill = Program.Visible("StaminaBarFg").GetComponent<Image>();
        float before = fill.fillAmount;
        Do("key I");
        Assert.Equal(before - 0.1f, fill.fillAmount, 4);
        Do("key O");
        Assert.Equal(before, fill.fillAmount, 4);
        Do("click PauseButton", "click MainButton");
        Assert.Null(Program.Visible("StaminaBarFg"));
        BarManager.Close("StaminaBar");
        Assert.Null(BarManager.GetBar("StaminaBar"));
        Do("click StartButton");
        Assert.NotNull(Program.Visible("StaminaBarFg"));
    }

    [Fact]
    public void AudioFadesChangesVolumeAndEndsOneShotsUnlessPaused()
    {
        // Playing tp twice keeps one entry. ChangeVolume with true sets 0.2 at once, while without
        // it the volume fades to 0.6: between 0.3 and 0.5 after half a second and there after 2.1.
        AudioManager.PlayAudio("Audio/tp");
        BaseAudio music = AudioManager.Audio["Audio/tp"];
        AudioManager.PlayAudio("Audio/tp");
        Assert.Same(music, AudioManager.Audio["Audio/tp"]);
        AudioManager.ChangeVolume("Audio/tp", 0.2f, true);
        Assert.Equal(0.2f, music.Channel.volume);
        AudioManager.ChangeVolume("Audio/tp", 0.6f);
        Do("wait 0.5");
        Assert.InRange(music.Channel.volume, 0.3f, 0.5f);
        Do("wait 1.6");
        Assert.Equal(0.6f, music.Channel.volume, 3);
        // The loop runs twice so both PauseAudio and GLOBALPAUSE are shown to keep the one-shot
        // die sound alive over 2 seconds; once both are lifted it ends within 2 seconds and leaves
        // the table.
        foreach (bool global in new[] { false, true })
        {
            AudioManager.PlayAudio("Audio/die", false, false);
            BaseAudio sound = AudioManager.Audio["Audio/die"];
            Assert.Equal(0.5f, sound.Channel.volume);
            if (global)
            {
                Signal.GLOBALPAUSE = true;
            }
            else
            {
                AudioManager.PauseAudio();
            }
            Do("wait 2");
            Assert.True(sound.Channel && AudioManager.Audio.ContainsKey("Audio/die"));
            Signal.GLOBALPAUSE = false;
            AudioManager.UnPauseAudio();
            Do("wait 2");
            Assert.False(sound.Channel);
            Assert.False(AudioManager.Audio.ContainsKey("Audio/die"));
        }
        // EndAudio drops tp from the table at once, and its channel is destroyed 2.1 seconds
        // later.
        Audio.EndAudio("Audio/tp");
        Assert.False(AudioManager.Audio.ContainsKey("Audio/tp"));
        Do("wait 2.1");
        Assert.False(music.Channel);
    }

    [Fact]
    public void SignalSetsFlagsNowOrAfterDelayAndRefusesUnknownNames()
    {
        // SetSingal returns true for a known flag. With a 0.5 delay the flag still holds at 0.46
        // seconds and has changed by 0.52, and an unknown name such as PAUSE returns false with or
        // without a delay.
        Assert.True(Signal.SetSingal("NEEDCLICK", true));
        Assert.True(Signal.NEEDCLICK);
        Assert.True(Signal.SetSingal("NEEDCLICK", false, 0.5f));
        Do("wait 0.46");
        Assert.True(Signal.NEEDCLICK);
        Do("wait 0.06");
        Assert.False(Signal.NEEDCLICK);
        Assert.False(Signal.SetSingal("PAUSE", true));
        Assert.False(Signal.SetSingal("PAUSE", true, 1));
    }

    [Fact]
    public void IsMouseOnUIFindsTheComponentUnderThePointer()
    {
        GameObject tip = Make("tip");
        tip.tag = "Tip";
        Image image = tip.AddComponent<Image>();
        Image other = Make("other").AddComponent<Image>();
        // Pointing at tip makes IsMouseOnUI true for its Image and for any Image, but false for
        // another object's Image, for Button, and when the Tip tag is passed in the excluded list.
        Engine.Point(tip);
        Assert.True(Signal.IsMouseOnUI(image));
        Assert.False(Signal.IsMouseOnUI(other));
        Assert.True(Signal.IsMouseOnUI<Image>());
        Assert.False(Signal.IsMouseOnUI<Image>(new[] { "Tip" }));
        Assert.False(Signal.IsMouseOnUI<Button>());
    }

    [Fact]
    public void CanvasAndPanelManagersOpenOnceDriveHooksAndClose()
    {
        BaseCanvas background = CanvasManager.Open<BackgroundCanvas>("Bag/water");
        // Opening an already open canvas returns null. Closing twice does not throw, and a frame
        // later both the canvas and its skin are destroyed.
        Assert.Null(CanvasManager.Open<BackgroundCanvas>("Bag/water"));
        Assert.Equal("water", Program.Visible("BackgroundImage").GetComponent<Image>().sprite.name);
        CanvasManager.Close("BackgroundCanvas");
        CanvasManager.Close("BackgroundCanvas");
        Do("wait 0.02");
        Assert.False(background || background.skin);
        // CloseAll is expected to cope with a canvas whose skin and component were destroyed
        // outside the manager, leaving the table empty and hello stopped.
        BaseCanvas destroyed = CanvasManager.Open<BackgroundCanvas>("Bag/water");
        UnityEngine.Object.Destroy(destroyed.skin);
        UnityEngine.Object.DestroyImmediate(destroyed);
        CanvasManager.CloseAll();
        Assert.Empty(CanvasManager.Canvases);
        Assert.False(AudioManager.Audio.ContainsKey("Audio/hello"));
        BasePanel setting = PanelManager.GetPanel("SettingPanel"), pause = PanelManager.GetPanel("PausePanel");
        // Open on an existing panel returns that instance. Pushing one panel over another keeps
        // the lower one visible without raycasts; popping restores them and hides the top at alpha
        // 0, and PopAllPanel hides every pushed panel.
        Assert.Same(setting, PanelManager.Open<SettingPanel>());
        PanelManager.PushPanel("SettingPanel");
        PanelManager.PushPanel("PausePanel");
        Assert.Equal((1f, false, 1f, true), (setting.canvasGroup.alpha, setting.canvasGroup.blocksRaycasts, pause.canvasGroup.alpha, pause.canvasGroup.blocksRaycasts));
        PanelManager.PopPanel();
        Assert.Equal((1f, true, 0f), (setting.canvasGroup.alpha, setting.canvasGroup.blocksRaycasts, pause.canvasGroup.alpha));
        PanelManager.PushPanel("PausePanel");
        PanelManager.PopAllPanel();
        Assert.Equal((0f, 0f), (setting.canvasGroup.alpha, pause.canvasGroup.alpha));
        PanelManager.Close("SettingPanel");
        PanelManager.Close("SettingPanel");
        // After Close, GetPanel returns null, so the next Open builds a new instance.
        Assert.Null(PanelManager.GetPanel("SettingPanel"));
        Assert.NotSame(setting, PanelManager.Open<SettingPanel>());
    }
}
