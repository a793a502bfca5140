/*
 * Tests two small components by frame stepping: AppearHideTween sliding a RectTransform between
 * its offsets and its rest pose while Time.timeScale is 0, and Autodestruct removing its object a
 * delay after it first becomes active.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Scenery and small actions (J20): sliding panels and self-destroying effects.</summary>
public class SceneryTests : TestHost
{
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void PanelSlidesInAndOutOnRealTimeWhilePaused()
    {
        GameObject panel = new GameObject("Panel");
        // Kept inactive while set up, so the rest pose of y 20 is the one the component records.
        panel.SetActive(false);
        RectTransform rect = panel.AddComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(0f, 20f);
        AppearHideTween tween = panel.AddComponent<AppearHideTween>();
        Set(tween, "ShowFrom", new Vector3(0f, -400f, 0f));
        Set(tween, "HideTo", new Vector3(0f, 400f, 0f));
        // With time stopped, only unscaled time can move the panel.
        Time.timeScale = 0f;

        tween.Show(true);
        Assert.True(panel.activeSelf);
        Assert.Equal(-400f, rect.anchoredPosition.y);
        // 61 frames pass a second, enough to reach the rest pose.
        Engine.Step(61);
        Assert.Equal(20f, rect.anchoredPosition.y, 3);

        tween.Hide(true);
        Engine.Step(30);
        Assert.True(panel.activeSelf);
        // Halfway through the hide it is between rest and HideTo and still active.
        Assert.InRange(rect.anchoredPosition.y, 21f, 399f);
        Engine.Step(32);
        // Once the hide ends the panel is deactivated at HideTo.
        Assert.False(panel.activeSelf);
        Assert.Equal(400f, rect.anchoredPosition.y, 3);

        // A second show starts again from ShowFrom and ends at the pose taken in Awake.
        tween.Show(true);
        Assert.Equal(-400f, rect.anchoredPosition.y);
        Engine.Step(61);
        Assert.Equal(20f, rect.anchoredPosition.y, 3);
    }

    [Fact]
    public void EffectDestroysItselfDelayAfterItFirstBecomesActive()
    {
        GameObject shower = new GameObject("InsuranceCoinShower");
        shower.SetActive(false);
        // Inactive from the start, so 180 frames do not count towards the delay.
        shower.AddComponent<Autodestruct>().Delay = 2f;
        Engine.Step(180);
        Assert.True(shower != null);

        shower.SetActive(true);
        // 118 frames are under the two-second delay; three more pass 120.
        Engine.Step(118);
        Assert.True(shower != null);
        Engine.Step(3);
        Assert.True(shower == null);
    }
}
