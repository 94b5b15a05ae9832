/*
 * Declares plain enums in the AC namespace, with no methods or state. Each member takes an
 * implicit int from 0 upward in the order written. Unity stores serialized enum fields by that
 * number, so reordering or inserting members would change what any saved field of these types
 * reads back as.
 */
namespace AC
{

    /// <summary>
    /// None is 0, so a default-initialized field of this type holds None.
    /// </summary>
    public enum AC_2DFrameFlipping { None, LeftMirrorsRight, RightMirrorsLeft };
    public enum AC_ButtonClickType { TurnOffMenu, Crossfade, OffsetElementSlot, RunActionList, CustomScript, OffsetJournal, SimulateInput };
    public enum AC_CycleType { Language, CustomScript, Variable };
    public enum AC_Direction { None, Up, Down, Left, Right };
    public enum AC_DisplayType { IconOnly, TextOnly, IconAndText };
    public enum AC_GraphicType { Normal, DialoguePortrait, DocumentTexture };
    public enum AC_InputType { AlphaNumeric, NumbericOnly, AllowSpecialCharacters };
    public enum AC_InteractionMethod { ContextSensitive, ChooseInteractionThenHotspot, ChooseHotspotThenInteraction, CustomScript };
    public enum AC_InventoryBoxType { Default, HotspotBased, CustomScript, DisplaySelected, DisplayLastSelected, Container, CollectedDocuments };
    public enum AC_LabelType { Normal, Hotspot, DialogueLine, DialogueSpeaker, GlobalVariable, ActiveSaveProfile, InventoryProperty, DocumentTitle };
    public enum AC_NavigationMethod { UnityNavigation, meshCollider, PolygonCollider, Custom };
    /// <summary>
    /// On is 0 and Off is 1, so casting to int does not give the usual 1-for-true value.
    /// </summary>
    public enum AC_OnOff { On, Off };
    public enum AC_PathType { Loop, PingPong, ForwardOnly, IsRandom, ReverseOnly };
    /// <summary>
    /// Aligned is 1 here but 0 in AC_PositionType2, so converting between the two types by number
    /// does not keep the name.
    /// </summary>
    public enum AC_PositionType { Centred, Aligned, Manual, FollowCursor, AppearAtCursorAndFreeze, OnHotspot, AboveSpeakingCharacter, AbovePlayer };
    public enum AC_PositionType2 { Aligned, AbsolutePixels, RelativeToMenuSize };
    public enum AC_SaveListType { Save, Load, Import };
    public enum AC_ShiftInventory { ShiftPrevious, ShiftNext };
    public enum AC_SizeType { Automatic, Manual, AbsolutePixels };
    public enum AC_SliderType { Speech, Music, SFX, CustomScript, FloatVariable };
    /// <summary>
    /// Custom is last at 12, so members added after it leave the existing numbers unchanged.
    /// </summary>
    public enum AC_TextType { Speech, Hotspot, DialogueOption, InventoryItem, CursorIcon, MenuElement, HotspotPrefix, JournalEntry, InventoryItemProperty, Variable, Character, Document, Custom };
    public enum AC_TimerType { Conversation, QuickTimeEventProgress, QuickTimeEventRemaining, LoadingProgress };
    public enum AC_ToggleType { Subtitles, CustomScript, Variable };
    /// <summary>
    /// Twenty members numbered 0 to 19, with Custom last at 19.
    /// </summary>
    public enum ActionCategory { ActionList, Camera, Character, Container, Dialogue, Document, Engine, Hotspot, Input, Inventory, Menu, Moveable, Object, Player, Save, Scene, Sound, ThirdParty, Variable, Custom };
    public enum ActionListEditorScrollWheel { PansWindow, ZoomsWindow };
    public enum ActionListSource { InScene, AssetFile };
    public enum ActionListType { PauseGameplay, RunInBackground };
    public enum AlignDragMovement { AlignToCamera, AlignToPlane };

}
