/*
 * Checks the Wwise trigger components and reference types. Send reproduces each message the host
 * engine delivers to an object, and the theory checks that every trigger type fires its delegate
 * only on its own messages, passing the contacting object only for contacts. The other tests check
 * that the derived-type table is keyed by short ID and that a reference is valid only in a field
 * of its own type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class WwiseTriggerTests : GameTest
{
    /// <summary>
    /// Contacts take a second object; the others concern only the emitter itself.
    /// </summary>
    static readonly string[] Contacts = { "CollisionEnter", "CollisionExit", "TriggerEnter", "TriggerExit" };
    static readonly string[] Others = { "Disable", "Enable", "MouseDown", "MouseUp", "MouseEnter", "MouseExit" };

    // Sends one message to the trigger's object as the host does: physics contacts, activation, the mouse over its collider.
    static void Send(GameObject self, GameObject other, string message)
    {
        switch (message)
        {
            case "CollisionEnter": Engine.CollisionEnter(self, other); break;
            case "CollisionExit": Engine.CollisionExit(self, other); break;
            case "TriggerEnter": Engine.TriggerEnter(self, other); break;
            case "TriggerExit": Engine.TriggerExit(self, other); break;
            // Disable comes before Enable in Others because the emitter starts active; disabling
            // first lets Enable cause a real activation.
            case "Disable": self.SetActive(false); break;
            case "Enable": self.SetActive(true); break;
            // Mouse messages are sent by name with an "On" prefix, and no receiver is required.
            default: self.SendMessage("On" + message, SendMessageOptions.DontRequireReceiver); break;
        }
    }

    [Theory]
    [InlineData(typeof(AkTriggerCollisionEnter), "CollisionEnter TriggerEnter")]
    [InlineData(typeof(AkTriggerCollisionExit), "CollisionExit")]
    [InlineData(typeof(AkTriggerEnter), "TriggerEnter")]
    [InlineData(typeof(AkTriggerExit), "TriggerExit")]
    [InlineData(typeof(AkTriggerEnable), "Enable")]
    [InlineData(typeof(AkTriggerDisable), "Disable")]
    [InlineData(typeof(AkTriggerMouseDown), "MouseDown")]
    [InlineData(typeof(AkTriggerMouseUp), "MouseUp")]
    [InlineData(typeof(AkTriggerMouseEnter), "MouseEnter")]
    [InlineData(typeof(AkTriggerMouseExit), "MouseExit")]
    public void EachTriggerFiresOnItsOwnMessageOnly(Type type, string own)
    {
        GameObject self = Scene.Object("Emitter"), other = Scene.Object("Other"), listed = Scene.Object("Listed");
        foreach (GameObject go in new[] { self, other, listed }) go.AddComponent<BoxCollider>();
        // The delegate records which message was being sent and which object it received. The
        // current variable is set just before each Send.
        var trigger = (AkTriggerBase)self.AddComponent(type);
        var fired = new List<(string message, GameObject with)>();
        string current = null;
        trigger.triggerDelegate = go => fired.Add((current, go));
        string[] expected = own.Split(' ');

        // any object fires a contact trigger while triggerObject is unset; once set, only that object does
        var triggerObject = type.GetField("triggerObject");
        // Contacts are sent before the Others loop, which disables and re-enables the emitter, so
        // they reach a fully active object.
        foreach (string m in Contacts) Send(self, other, current = m);
        if (triggerObject != null)
        {
            Assert.Equal(expected, fired.Select(f => f.message));
            Assert.All(fired, f => Assert.Same(other, f.with));
            // The list is emptied so that the final comparison counts only the messages sent to
            // the listed object.
            fired.Clear();
            triggerObject.SetValue(trigger, listed);
            foreach (string m in Contacts) Send(self, other, current = m);
            Assert.Empty(fired);
            foreach (string m in Contacts) Send(self, listed, current = m);
            Assert.All(fired, f => Assert.Same(listed, f.with));
        }
        foreach (string m in Others) Send(self, other, current = m);

        Assert.Equal(expected, fired.Select(f => f.message));
        // Triggers fired by activation or the mouse are expected to pass null as the object.
        Assert.All(fired.Where(f => Others.Contains(f.message)), f => Assert.Null(f.with));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DerivedTypesAreListedByTheirShortIds()
    {
        Dictionary<uint, string> types = AkTriggerBase.GetAllDerivedTypes();
        string[] names = { "AkTriggerCollisionEnter", "AkTriggerCollisionExit", "AkTriggerEnter", "AkTriggerExit", "AkTriggerEnable",
            "AkTriggerDisable", "AkTriggerMouseDown", "AkTriggerMouseUp", "AkTriggerMouseEnter", "AkTriggerMouseExit", "Awake", "Start", "Destroy" };
        Assert.Equal(names.OrderBy(n => n), types.Values.OrderBy(n => n));
        // Each entry's key must equal the short ID computed from its name.
        Assert.All(names, n => Assert.Equal(n, types[AkUtilities.ShortIDGenerator.Compute(n)]));
    }

    [Fact]
    public void WwiseTypesKeepAReferenceOfTheirOwnTypeOnly()
    {
        var texture = new AK.Wwise.AcousticTexture();
        var bus = new AK.Wwise.AuxBus();
        var textureRef = ScriptableObject.CreateInstance<WwiseAcousticTextureReference>();
        var busRef = ScriptableObject.CreateInstance<WwiseAuxBusReference>();
        textureRef.ObjectName = "Concrete";
        busRef.ObjectName = "Reverb";

        texture.ObjectReference = textureRef;
        bus.ObjectReference = busRef;
        // A texture reference's Id is the short ID of its object name.
        Assert.Equal(AkUtilities.ShortIDGenerator.Compute("Concrete"), texture.Id);
        Assert.Equal("Reverb", bus.Name);
        Assert.Equal(WwiseObjectType.AcousticTexture, texture.WwiseObjectType);
        Assert.Equal(WwiseObjectType.AuxBus, bus.WwiseObjectType);

        // Each reference is then swapped into the other type's field. Both objects must report
        // invalid, and the bus must give an Id of 0.
        texture.ObjectReference = busRef;
        bus.ObjectReference = textureRef;
        Assert.False(texture.IsValid());
        Assert.False(bus.IsValid());
        Assert.Equal(0u, bus.Id);
    }
}
