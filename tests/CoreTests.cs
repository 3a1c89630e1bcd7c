using ScriptableCore;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// A concrete set type, since SetItem takes the set's type as its second type argument.
    /// </summary>
    class LightSet : Set<Light> {}

    /// <summary>
    /// The object is deactivated before the component is added, so a test can set its fields before
    /// activating it.
    /// </summary>
    static T Inactive<T>(GameObject go) where T : Component, new()
    {
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void ReferencesGiveTheirConstantOrTheirVariableAndVariablesCopyValuesOnce()
    {
        var height = ScriptableObject.CreateInstance<FloatVariable>();
        var copy = ScriptableObject.CreateInstance<FloatVariable>();
        height.SetValue(3);
        // Setting from a variable copies its value once: copy stays 3 after height becomes 4.
        copy.SetValue(height);
        height.SetValue(4);
        Assert.Equal((3f, 4f), (copy.Value, new FloatReference { Variable = height }.Value));
        // UseConstant makes the reference give ConstantValue, 7, even though a variable is set.
        float constant = new FloatReference { UseConstant = true, ConstantValue = 7, Variable = height };
        Assert.Equal(7f, constant);
    }

    [Fact]
    public void ASetHoldsItemsOnceAndSetItemKeepsItInStepWithEnabledObjects()
    {
        PlayerLoop.Reset();
        var set = ScriptableObject.CreateInstance<LightSet>();
        var lamp = new GameObject("lamp");
        Inactive<Light>(lamp);
        lamp.AddComponent<SetItem<Light, LightSet>>().set = set;
        lamp.SetActive(true);
        // Adding the same light again still leaves one item.
        set.Add(lamp.GetComponent<Light>());
        Assert.Single(set.items);
        lamp.SetActive(false);
        Assert.Empty(set.items);
        var bare = Inactive<SetItem<Light, LightSet>>(new GameObject("bare"));
        bare.set = set;
        bare.gameObject.SetActive(true);
        // A SetItem whose object has no Light is expected gone after one frame, without having
        // entered the set.
        PlayerLoop.Step(Program.Frame);
        Assert.True(bare == null);
        Assert.Empty(set.items);
    }

    [Fact]
    public void AGameEventReachesEveryEnabledListenerEvenOneThatLeavesWhileCalled()
    {
        PlayerLoop.Reset();
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        var calls = new int[3];
        var listeners = new GameEventListener[3];
        for (var i = 0; i < 3; i++)
        {
            var index = i;
            listeners[i] = Inactive<GameEventListener>(new GameObject("listener"));
            listeners[i].Event = gameEvent;
            listeners[i].Response.AddListener(() => calls[index]++);
            listeners[i].gameObject.SetActive(true);
        }
        // Listener 0 disables itself during the first raise but is still called that once;
        // listener 1 hears both raises and disabled listener 2 none, giving 1, 2, 0.
        listeners[0].Response.AddListener(() => listeners[0].enabled = false);
        listeners[2].enabled = false;
        gameEvent.Raise();
        gameEvent.Raise();
        Assert.Equal(new[] { 1, 2, 0 }, calls);
    }
}
