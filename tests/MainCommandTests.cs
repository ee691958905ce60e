/*
 * Checks MainCommand's static registry, where the Send overload used (no argument, an object, an
 * Action callback or an Action<object> reply) picks one of four handler tables. The registry
 * outlives each test, so every test registers under its own Test_ name.
 */
using System;
using System.Collections.Generic;
using valsano.Core;
using Xunit;

// The game's command dispatch: four separate tables, chosen by the form of the send.
public class MainCommandTests
{
    [Fact]
    public void ASendReachesOnlyTheTableOfItsForm()
    {
        var heard = new List<string>();
        MainCommand.Register("Test_Forms", () => heard.Add("plain"));
        MainCommand.Register("Test_Forms", (object o) => heard.Add("arg " + o));
        // A callback handler gets the sender's Action and runs it. A reply handler passes its
        // value (7) back through the sender's Action<object>.
        MainCommand.Register("Test_Forms", (Action done) => { heard.Add("callback"); done(); });
        MainCommand.Register("Test_Forms", (Action<object> reply) => { heard.Add("reply"); reply(7); });

        MainCommand.Send("Test_Forms");
        MainCommand.Send("Test_Forms", "x");
        MainCommand.Send("Test_Forms", () => heard.Add("done"));
        MainCommand.Send("Test_Forms", (object o) => heard.Add("replied " + o));

        Assert.Equal(new[] { "plain", "arg x", "callback", "done", "reply", "replied 7" }, heard);
    }

    [Fact]
    public void EveryHandlerRunsOnceInOrderOfRegistration()
    {
        var heard = new List<int>();
        Action<object> first = o => heard.Add(1);
        MainCommand.Register("Test_Order", first);
        // Registering the same delegate twice keeps one entry, so the list is 1, 2 and not 1, 1,
        // 2.
        MainCommand.Register("Test_Order", first);
        MainCommand.Register("Test_Order", (object o) => heard.Add(2));

        // The cast routes null through the object overload; a bare null would be ambiguous between
        // the Action and Action<object> overloads.
        MainCommand.Send("Test_Order", (object)null);

        Assert.Equal(new[] { 1, 2 }, heard);
    }

    [Fact]
    public void ASendWithAnArgumentMissesHandlersWithout()
    {
        int plain = 0;
        MainCommand.Register("Test_NoArg", () => plain++);

        MainCommand.Send("Test_NoArg", 5);

        Assert.Equal(0, plain);
        // Exists still reports the name as registered, even though no table matched the send.
        Assert.True(MainCommand.Exists("Test_NoArg"));
    }

    [Fact]
    public void AnUnknownOrDeletedCommandIsIgnored()
    {
        int heard = 0;
        Action handler = () => heard++;
        MainCommand.Register("Test_Deleted", handler);
        // Delete with the same delegate instance removes it, so the later sends reach nothing.
        MainCommand.Delete("Test_Deleted", handler);

        MainCommand.Send("Test_Deleted");
        MainCommand.Send("Test_Unknown");
        MainCommand.Send("Test_Unknown", 1);

        Assert.Equal(0, heard);
        Assert.False(MainCommand.Exists("Test_Unknown"));
    }
}
