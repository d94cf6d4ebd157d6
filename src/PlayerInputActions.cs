/*
 * Builds one InputActionMap in code holding twenty actions: three pass-through value actions for
 * movement and the two fire directions, and button actions for shooting, menus and their
 * directions, the survival door, wave dash, level select and the three paired active skills. The
 * private fields keep each action so that PlayerControlsActions can hand them out by name.
 * Enabling or disabling goes to the map, which passes it to every action at once, and no action
 * delivers anything until Enable has run.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The input actions of the game, in the shape of the Input System's generated class: one map,
/// PlayerControls, used with the control schemes "Keyboard" and "Gamepad".
/// </summary>
public class PlayerInputActions
{
    /// <summary>
    /// Owns every action below; they are added to it in the constructor and switched on or off only
    /// through it.
    /// </summary>
    private readonly InputActionMap m_PlayerControls;
    private readonly InputAction m_PlayerControls_Move;
    private readonly InputAction m_PlayerControls_FireDirection1;
    private readonly InputAction m_PlayerControls_FireDirection2;
    private readonly InputAction m_PlayerControls_Shoot;
    private readonly InputAction m_PlayerControls_OpenUI;
    private readonly InputAction m_PlayerControls_SkilltreeUI;
    private readonly InputAction m_PlayerControls_SurvivalDoor;
    private readonly InputAction m_PlayerControls_WaveDash;
    private readonly InputAction m_PlayerControls_Pause;
    private readonly InputAction m_PlayerControls_LevelSelect;
    private readonly InputAction m_PlayerControls_VitalityActive;
    private readonly InputAction m_PlayerControls_VitalityActive2;
    private readonly InputAction m_PlayerControls_UtilityActive;
    private readonly InputAction m_PlayerControls_UtilityActive2;
    private readonly InputAction m_PlayerControls_PowerActive;
    private readonly InputAction m_PlayerControls_PowerActive2;
    private readonly InputAction m_PlayerControls_SettingsMenuUp;
    private readonly InputAction m_PlayerControls_SettingsMenuDown;
    private readonly InputAction m_PlayerControls_SettingsMenuLeft;
    private readonly InputAction m_PlayerControls_SettingsMenuRight;

    /// <summary>
    /// Each action is created through the map's AddAction, which names it and ties it to this map,
    /// in the order the fields are declared.
    /// </summary>
    public PlayerInputActions()
    {
        m_PlayerControls = new InputActionMap("PlayerControls");
        // Stick and pointer values are passed through on every change, a zero included.
        m_PlayerControls_Move = m_PlayerControls.AddAction("Move", InputActionType.PassThrough);
        m_PlayerControls_FireDirection1 = m_PlayerControls.AddAction("FireDirection1", InputActionType.PassThrough);
        m_PlayerControls_FireDirection2 = m_PlayerControls.AddAction("FireDirection2", InputActionType.PassThrough);
        // Release-only press: started when pressed, performed when released.
        m_PlayerControls_Shoot = m_PlayerControls.AddAction("Shoot", InputActionType.Button, interactions: "Press(behavior=1)");
        // Plain buttons: with no interaction given, Unity performs them when pressed and cancels
        // them on release, unlike Shoot.
        m_PlayerControls_OpenUI = m_PlayerControls.AddAction("OpenUI", InputActionType.Button);
        m_PlayerControls_SkilltreeUI = m_PlayerControls.AddAction("SkilltreeUI", InputActionType.Button);
        m_PlayerControls_SurvivalDoor = m_PlayerControls.AddAction("SurvivalDoor", InputActionType.Button);
        m_PlayerControls_WaveDash = m_PlayerControls.AddAction("WaveDash", InputActionType.Button);
        m_PlayerControls_Pause = m_PlayerControls.AddAction("Pause", InputActionType.Button);
        m_PlayerControls_LevelSelect = m_PlayerControls.AddAction("LevelSelect", InputActionType.Button);
        m_PlayerControls_VitalityActive = m_PlayerControls.AddAction("VitalityActive", InputActionType.Button);
        m_PlayerControls_VitalityActive2 = m_PlayerControls.AddAction("VitalityActive2", InputActionType.Button);
        m_PlayerControls_UtilityActive = m_PlayerControls.AddAction("UtilityActive", InputActionType.Button);
        m_PlayerControls_UtilityActive2 = m_PlayerControls.AddAction("UtilityActive2", InputActionType.Button);
        m_PlayerControls_PowerActive = m_PlayerControls.AddAction("PowerActive", InputActionType.Button);
        m_PlayerControls_PowerActive2 = m_PlayerControls.AddAction("PowerActive2", InputActionType.Button);
        m_PlayerControls_SettingsMenuUp = m_PlayerControls.AddAction("SettingsMenuUp", InputActionType.Button);
        m_PlayerControls_SettingsMenuDown = m_PlayerControls.AddAction("SettingsMenuDown", InputActionType.Button);
        m_PlayerControls_SettingsMenuLeft = m_PlayerControls.AddAction("SettingsMenuLeft", InputActionType.Button);
        m_PlayerControls_SettingsMenuRight = m_PlayerControls.AddAction("SettingsMenuRight", InputActionType.Button);
    }

    /// <summary>
    /// Until this runs, no action fires callbacks, triggered stays false and ReadValue gives the
    /// default value.
    /// </summary>
    public void Enable()
    {
        m_PlayerControls.Enable();
    }

    /// <summary>
    /// An action still held at this point is canceled, so its listeners see it end.
    /// </summary>
    public void Disable()
    {
        m_PlayerControls.Disable();
    }

    /// <summary>
    /// Builds a new struct on every read; it holds only a reference to this object, so every copy
    /// reaches the same actions.
    /// </summary>
    public PlayerControlsActions PlayerControls => new PlayerControlsActions(this);

    /// <summary>
    /// Exposes each action under its action name, so callers write PlayerControls.Shoot and so on.
    /// </summary>
    public struct PlayerControlsActions
    {
        private PlayerInputActions m_Wrapper;
        public PlayerControlsActions(PlayerInputActions wrapper) { m_Wrapper = wrapper; }
        public InputAction Move => m_Wrapper.m_PlayerControls_Move;
        public InputAction FireDirection1 => m_Wrapper.m_PlayerControls_FireDirection1;
        public InputAction FireDirection2 => m_Wrapper.m_PlayerControls_FireDirection2;
        public InputAction Shoot => m_Wrapper.m_PlayerControls_Shoot;
        public InputAction OpenUI => m_Wrapper.m_PlayerControls_OpenUI;
        public InputAction SkilltreeUI => m_Wrapper.m_PlayerControls_SkilltreeUI;
        public InputAction SurvivalDoor => m_Wrapper.m_PlayerControls_SurvivalDoor;
        public InputAction WaveDash => m_Wrapper.m_PlayerControls_WaveDash;
        public InputAction Pause => m_Wrapper.m_PlayerControls_Pause;
        public InputAction LevelSelect => m_Wrapper.m_PlayerControls_LevelSelect;
        public InputAction VitalityActive => m_Wrapper.m_PlayerControls_VitalityActive;
        public InputAction VitalityActive2 => m_Wrapper.m_PlayerControls_VitalityActive2;
        public InputAction UtilityActive => m_Wrapper.m_PlayerControls_UtilityActive;
        public InputAction UtilityActive2 => m_Wrapper.m_PlayerControls_UtilityActive2;
        public InputAction PowerActive => m_Wrapper.m_PlayerControls_PowerActive;
        public InputAction PowerActive2 => m_Wrapper.m_PlayerControls_PowerActive2;
        public InputAction SettingsMenuUp => m_Wrapper.m_PlayerControls_SettingsMenuUp;
        public InputAction SettingsMenuDown => m_Wrapper.m_PlayerControls_SettingsMenuDown;
        public InputAction SettingsMenuLeft => m_Wrapper.m_PlayerControls_SettingsMenuLeft;
        public InputAction SettingsMenuRight => m_Wrapper.m_PlayerControls_SettingsMenuRight;
        /// <summary>
        /// Act on the same map as the outer Enable and Disable, so either pair may be used.
        /// </summary>
        public void Enable() { m_Wrapper.m_PlayerControls.Enable(); }
        public void Disable() { m_Wrapper.m_PlayerControls.Disable(); }
        /// <summary>
        /// True while any action of the map is enabled.
        /// </summary>
        public bool enabled => m_Wrapper.m_PlayerControls.enabled;
    }
}
