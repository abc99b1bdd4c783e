/*
 * Turns raw keyboard, mouse-button and wheel events into bundles of Actions by looking them up in
 * three fixed tables, and tracks which single key or button currently owns an ongoing action. The
 * constructor fills the tables with defaults, then ReInit overlays the user settings; the settings
 * must come second because InitDefaultCodeMap clears every key entry. At run time KeyDown or
 * MouseDown takes a lock, stored as whoLocked plus lockedIndex into keyMap or mouseMap. MouseMove
 * and repeated KeyDown read the locked entry, and KeyUp, MouseUp or ReleaseLockedAction return its
 * exit bundle and clear it. Panorama surfing and slide show stay locked across these release
 * calls, and the Peek methods repeat the lookups without changing any state.
 */
using System;
using System.Windows.Forms;

namespace ModernView
{
    /// <summary>
    /// Mapping of keyboard and mouse actions.
    /// This class is the core for key, mouse and wheel interaction with the image.
    /// </summary>
    public class KeyMouseMap
    {
        /// <summary>
        /// Index 0 of every table is reserved. All lookup loops start at 1, so a lockedIndex equal
        /// to this value means no table entry holds the lock.
        /// </summary>
        private const int NoActionIndex = 0;

        /// <summary>
        /// Number of entries in the keyMap array.
        /// Must be one higher than the last used entry. The remaining are filled with NoAction.
        /// </summary>
        private const int KeyMapCount = 66;

        /// <summary>
        /// Number of mouse wheel combination.
        /// Must be one higher than the last used entry. The remaining are filled with NoAction.
        /// </summary>
        private const int WheelMapCount = 4;

        /// <summary>
        /// Number of mouse combination.
        /// Must be one higher than the last used entry. The remaining are filled with NoAction.
        /// </summary>
        private const int MouseMapCount = 12;
        /// <summary>
        /// Mutable pair of an action bundle and its zoom mode. The single instance kept in the
        /// field locked is overwritten in place by SetLockedAction rather than replaced.
        /// </summary>
        public class ActionMode
        {
            public ActionMode(Actions actions, EnumZoomMode mode)
            {
                this.actions = actions;
                this.mode = mode;
            }

            public Actions actions;
            public EnumZoomMode mode;
        }

        /// <summary>
        /// Internally used structure for key mapping.
        /// </summary>
        private struct KeyMap
        {
            /// <summary>
            /// Matched by equality against the key code of a KeyDown without modifiers, so a key
            /// bound here only fires when pressed alone.
            /// </summary>
            public System.Windows.Forms.Keys keyCode;      // triggering key code
            public Actions onKeyDown;       // action bundle on key down
            /// <summary>
            /// Returned by KeyDown for auto-repeat events of the key that holds the lock. None
            /// makes holding the key act only once.
            /// </summary>
            public Actions onKeyRepeat;     // action bundle on key repeat
            public Actions onKeyUp;         // action bundle on key up
            /// <summary>
            /// MouseMove returns this on every move while this key holds the lock, with no pixel
            /// threshold.
            /// </summary>
            public Actions onMouseMove;     // action bundle on mouse move - used in combination with onKeyDown or onKeyRepeat
            public EnumZoomMode mode;       // zoom mode the action uses
        }

        /// <summary>
        /// Internally used structure for mouse button mapping, combined with key modifier.
        /// </summary>
        private struct MouseMap
        {
            /// <summary>
            /// Compared for exact equality with MouseEventArgs.Button in MouseDown, MouseUp and the
            /// peeks.
            /// </summary>
            public System.Windows.Forms.MouseButtons buttons;     // triggering button
            /// <summary>
            /// Matched against the modifier stored by the last KeyDown, not against the mouse event
            /// itself, so a Shift click resolves to the Shift entry only after the keyboard has
            /// reported Shift.
            /// </summary>
            public System.Windows.Forms.Keys keyModifier;     // optional key code, used with control, shift, alt keys
            public Actions onMouseDown;     // action bundle on mouse button down
            public Actions onMouseMove;     // action bundle on mouse move subsequent to mouse down
            public Actions onMouseClickUp;  // action bundle on mouse button up if mouse was not moved
            public Actions onMouseMoveUp;   // action bundle on mouse button up if mouse was moved
            /// <summary>
            /// MouseMove switches to drag mode only when pixelMoved is strictly greater. With 3, a
            /// move of 3 pixels still counts as a click and 4 starts the drag.
            /// </summary>
            public int moveThreshold;       // amount of pixels the mouse was moved between down and up. this action will happen after threshold
            /// <summary>
            /// Read only by KeyDown while the mouse holds the lock. When true, a key press returns
            /// this entry's move or down bundle instead of None.
            /// </summary>
            public bool keyReturnsLocked;   // If locked the key returns the lock action, even if unlocked
            public EnumZoomMode mode;       // zoom mode the action uses
        }


        /// <summary>
        /// Wheel entries are told apart only by modifier. Index 0 is skipped, entries 1 to 3 carry
        /// None, Control and Shift, and WheelSettings fills their actions.
        /// </summary>
        private struct WheelMap
        {
            public System.Windows.Forms.Keys keyModifier;     // optional key code, used with control, shift, alt keys
            public Actions onMouseWheel;     // action bundle on mouse wheel
        }

        // allow or not the processing of image panning, key mouse actions
        private bool enabled = true;
        // the array indices for key actions and mouse actions
        private KeyMap[] keyMap = new KeyMap[KeyMapCount];
        private WheelMap[] wheelMap = new WheelMap[WheelMapCount];
        private MouseMap[] mouseMap = new MouseMap[MouseMapCount];
        /// <summary>
        /// Key code of the latest KeyDown without modifiers, or None when modifiers were held.
        /// KeyUp and Reset clear it, and NoKeyPressed tests it.
        /// </summary>
        private System.Windows.Forms.Keys keyCode;
        /// <summary>
        /// Modifier state recorded by each KeyDown. MouseDown, the mouse peeks and the wheel
        /// lookups use it as the modifier for mouse events, and KeyUp resets it to None.
        /// </summary>
        private System.Windows.Forms.Keys keyModifier;
        /// <summary>
        /// Owner of the current lock. KeyHasLocked means lockedIndex points into keyMap and
        /// MouseHasLocked into mouseMap; External makes KeyDown and the mouse handlers return None.
        /// </summary>
        private EnumLocked whoLocked;
        /// <summary>
        /// Index of the locking entry in the table chosen by whoLocked, or NoActionIndex when
        /// nothing is locked.
        /// </summary>
        private int lockedIndex;
        /// <summary>
        /// Set once a locked mouse press has moved past its entry's moveThreshold. It decides
        /// between onMouseMoveUp and onMouseClickUp on release.
        /// </summary>
        private bool mouseMoveLocked;

        /// <summary>
        /// Bundle and zoom mode reported while a lock is held. It can outlive the lock, because
        /// KeyUp and MouseUp clear only whoLocked and lockedIndex, which is why every getter gates
        /// on those two fields.
        /// </summary>
        private ActionMode locked;
        /// <summary>
        /// True from a modifier-free KeyDown until KeyUp or Reset(true), so KeyDown can tell a
        /// first press from auto-repeat.
        /// </summary>
        private bool keyCodeIsPressed;

        /// <summary>
        /// No key/mouse action yet.
        /// </summary>
        public KeyMouseMap()
        {
            // locked must exist before Reset runs, since Reset writes into this object through
            // SetLockedAction.
            locked = new ActionMode(Actions.None, EnumZoomMode.Disable);
            // Defaults go first because InitDefaultCodeMap clears every keyMap entry; ReInit
            // afterwards overlays the user settings on top of them.
            InitDefaultCodeMap();
            Reset(true);
            ReInit();
        }
        /// <summary>
        /// Apply user settings
        /// </summary>
        public void ReInit()
        {
            // The four calls write disjoint entries: ApplySettings key entry 34 and the mouse
            // entries, CursorPageSettings keys 4 to 11, FKeySettings keys 2, 3 and 12 to 33,
            // WheelSettings wheel entries 1 to 3. A setting value not handled by a switch leaves
            // the previous bundle in place, and calling this while a lock is held does not touch
            // the lock.
            ApplySettings();
            CursorPageSettings();
            FKeySettings();
            WheelSettings();
        }
        /// <summary>
        /// enables / disables processing of key and mouse actions
        /// </summary>
        public bool Enable
        {
            get { return enabled; }
            // Disabling only gates the handlers and getters; lock state is kept, so re-enabling
            // brings back a lock that was active before.
            set { enabled = value; }
        }
        /// <summary>
        /// gets the locked action if enabled
        /// </summary>
        /// <returns>the active action, else Action.None</returns>
        public Actions GetLockedAction
        {
            get
            {
                // A lock counts when either whoLocked or lockedIndex is set. SetSlideShow,
                // SetPanoramaSurfing and the PanoramaSurfInit path of MouseUp keep both set while
                // their mode runs.
                if ((whoLocked != EnumLocked.None || lockedIndex != NoActionIndex) && this.enabled)
                {
                    // The stored bundle may differ from the entry's down bundle, for example after
                    // MouseMove has swapped in the drag bundle.
                    return locked.actions;
                }
                return Actions.None;
            }
        }
        /// <summary>
        /// gets the zoom mode of active action if enabled
        /// </summary>
        /// <returns>the active action, else Action.None</returns>
        public EnumZoomMode GetLockedActionMode
        {
            get
            {
                if ((whoLocked != EnumLocked.None || lockedIndex != NoActionIndex) && this.enabled)
                {
                    return locked.mode;
                }
                return EnumZoomMode.Disable;
            }
        }
        /// <summary>
        /// Property inquiring if some action is active
        /// </summary>
        /// <returns>true if an action is in progress</returns>
        public bool ActionIsLocked
        { 
            get { return ((whoLocked != EnumLocked.None || lockedIndex != NoActionIndex) && this.enabled); }
        }
        /// <summary>
        /// Raw owner, reported even while processing is disabled, unlike the other lock getters.
        /// </summary>
        public EnumLocked WhoLocked
        {
            get { return whoLocked; }
        }
        /// <summary>
        /// Call this on panel mouse up or key up to release any locked action.
        /// </summary>
        /// <returns>the exit action, else Action.None</returns>
        public Actions ReleaseLockedAction()
        {
            // Panorama surfing and slide show are checked first and answered with their exit
            // bundle without calling Reset, so their lock survives this call. Every other case
            // ends in a full Reset.
            Actions actions = Actions.None;
            if (IsPanoramaSurfingLocked)
            {
                actions = Actions.PanoramaSurfExit;
            }
            else if (IsSlideShowLocked)
            {
                actions = Actions.SlideShowExit;
            }
            else
            {
                // External ownership, or disabled processing, yields no bundle here, but the Reset
                // below still clears the state.
                if (whoLocked != EnumLocked.None && enabled)
                {
                    if (whoLocked == EnumLocked.KeyHasLocked)
                    {
                        // The key-up bundle of the locking entry, for example
                        // InstantZoomThenPanExit when X (entry 37) held the lock.
                        actions = keyMap[lockedIndex].onKeyUp;
                    }
                    else if (whoLocked == EnumLocked.MouseHasLocked)
                    {
                        // A drag that passed the threshold gets the move-up bundle and a plain
                        // click the click-up bundle, the same choice MouseUp makes.
                        if (mouseMoveLocked)
                        {
                            actions = mouseMap[lockedIndex].onMouseMoveUp;
                        }
                        else
                        {
                            actions = mouseMap[lockedIndex].onMouseClickUp;
                        }
                    }
                    // else keep no action
                }
                // Reset(true) also forgets the pressed key, so the next KeyDown for a key still
                // held down counts as a first press.
                Reset(true);
            }
            return actions;
        }
        /// <summary>
        /// sets the map to no action, call this on panel deactivate or error status
        /// </summary>
        /// <param name="resetKeyCodeIsPressed">resets also even if key is pressed</param>
        public void Reset(bool resetKeyCodeIsPressed)
        {
            // Clears the stored bundle, the drag flag, the index, the owner and both remembered
            // key values in one step, leaving nothing that the getters would report.
            SetLockedAction(Actions.None, EnumZoomMode.Disable);
            mouseMoveLocked = false;
            lockedIndex = NoActionIndex;
            whoLocked = EnumLocked.None;
            this.keyCode = this.keyModifier = System.Windows.Forms.Keys.None;
            // Passing false keeps keyCodeIsPressed, so auto-repeat of a key still held down is not
            // mistaken for a new first press.
            if (resetKeyCodeIsPressed)
            {
                keyCodeIsPressed = false;
            }
        }
        /// <summary>
        /// Reads through GetLockedAction, so it is false while processing is disabled or nothing is
        /// locked, even if a slide-show bundle is still stored in locked.
        /// </summary>
        public bool IsSlideShowLocked
        {
            get
            {
                Actions actions = GetLockedAction;
                if (actions == Actions.SlideShowPanorama ||
                    actions == Actions.SlideShowNormal ||
                    actions == Actions.SlideShowToggle)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Same gating as IsSlideShowLocked. The three surfing bundles count, PanoramaSurfExit does
        /// not, so storing the exit bundle ends this state while the index may remain.
        /// </summary>
        public bool IsPanoramaSurfingLocked
        {
            get
            {
                Actions actions = GetLockedAction;
                if (actions == Actions.PanoramaSurfLoad ||
                    actions == Actions.PanoramaSurfInit ||
                    actions == Actions.PanoramaSurfRun)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Sets locked action for panorama and slide show. Does not lock in key map. Is used temporarily.
        /// </summary>
        /// <param name="actions"></param>
        private void SetLockedAction(Actions actions, EnumZoomMode mode)
        {
            // Writes only the stored bundle and mode. whoLocked and lockedIndex are left to the
            // caller, so this alone never makes ActionIsLocked true.
            locked.actions = actions;
            locked.mode = mode;
        }
        /// <summary>
        /// Checks if key is one of the ignored keys
        /// </summary>
        /// <param name="keyCode">from keyboard</param>
        /// <returns>false if to ignore key</returns>
        private bool NormalKey(System.Windows.Forms.Keys keyCode)
        {
            // Returns false for Shift, Control and Windows keys in their generic and left/right
            // forms and for Keys.Alt, and true for any other key.
            bool normal = false;
            if ( keyCode != System.Windows.Forms.Keys.ShiftKey && 
                keyCode != System.Windows.Forms.Keys.ControlKey && 
                keyCode != System.Windows.Forms.Keys.Alt &&
                keyCode != System.Windows.Forms.Keys.LShiftKey &&
                keyCode != System.Windows.Forms.Keys.RShiftKey &&
                keyCode != System.Windows.Forms.Keys.LControlKey &&
                keyCode != System.Windows.Forms.Keys.RControlKey &&
                keyCode != System.Windows.Forms.Keys.LWin &&
                keyCode != System.Windows.Forms.Keys.RWin)
            {                
                normal = true;
            }
            return normal;
        }
        /// <summary>
        /// True only when KeyDown has recorded neither a key nor a modifier since the last KeyUp or
        /// Reset; a modifier held alone makes it false.
        /// </summary>
        public bool NoKeyPressed()
        {
            return (keyCode == System.Windows.Forms.Keys.None && keyModifier == System.Windows.Forms.Keys.None);
        }
        /// <summary>
        /// Lookup key code in keyMap and prepare the action bundle for this key if pressed at first time. Only modifier allowed is shift.
        /// </summary>
        /// <param name="e">key event from keyboard</param>
        /// <returns>none if key has no action assigned, a bundle of actions else if pressed once. Repeated/hold on yields none.</returns>
        public Actions KeyDown(KeyEventArgs e)
        {
            // Returns None while disabled without recording any key state, so modifiers pressed
            // then are not seen by later mouse lookups.
            if (this.enabled == false)
            {
                return Actions.None;
            }
            bool keyPressedFirstTime = false;
            // The modifier is stored before any early return, because the mouse and wheel lookups
            // read it even when this key event maps to nothing.
            keyModifier = e.Modifiers;
            // Only modifier-free presses count as keys. With a modifier the stored key code
            // becomes None and the press ends at the modifier check further down, unless a lock is
            // active first.
            if (e.Modifiers == System.Windows.Forms.Keys.None)
            {
                // ignore keydown if already pressed once
                keyCode = e.KeyCode;
                // keyCodeIsPressed is still false on the first KeyDown after a KeyUp or
                // Reset(true); auto-repeat events arrive with it already true.
                if (keyCodeIsPressed == false)
                {
                    keyPressedFirstTime = true;
                }
                keyCodeIsPressed = true;
            }
            else
            {
                keyCode = System.Windows.Forms.Keys.None;
            }
            Actions actions = Actions.None;
            // External ownership blocks every key action, although the key and modifier were
            // already recorded above.
            if (whoLocked == EnumLocked.External)
            {
                return actions;
            }
            // With a lock held, other than a slide show, no new lock is taken. The event either
            // repeats the locked key or is handed to the locking mouse entry, and returns without
            // changing the lock.
            if (lockedIndex != NoActionIndex && IsSlideShowLocked == false)
            {
                // lock already present, another key pressed while mouse button pressed, or another key pressed while key pressed (pan etc.)
                if (whoLocked == EnumLocked.KeyHasLocked)
                {
                    // Only the key holding the lock yields its onKeyRepeat bundle, and any other
                    // key returns None. Holding R (entry 40) gives RotateCW on each auto-repeat,
                    // while holding Q (entry 38) gives None because its repeat bundle is None.
                    if (lockedIndex < keyMap.Length)
                    {
                        if (keyMap[lockedIndex].keyCode == keyCode)
                        {
                            // ignore any of those actions which are no repeatable actions, usually the pan/selectlimit
                            actions = keyMap[lockedIndex].onKeyRepeat;
                        }
                    }
                }
                else if (whoLocked == EnumLocked.MouseHasLocked)
                {                        
                    if (lockedIndex < mouseMap.Length)
                    {
                        // For mouse locks a key only gets an answer when the entry opts in with
                        // keyReturnsLocked; otherwise the key is swallowed with None.
                        if (mouseMap[lockedIndex].keyReturnsLocked == true)
                        {
                            // ignore any of those actions which are no repeatable actions, usually the pan/selectlimit
                            if (mouseMoveLocked)
                            {
                                // no repeat action for moved mouse
                                actions = mouseMap[lockedIndex].onMouseMove;
                            }
                            else
                            {
                                // interrupting key could be used to cancel the mouse
                                // this could not be controlled by the lock, so click down action is used
                                actions = mouseMap[lockedIndex].onMouseDown;
                            }
                        }
                    }
                }
                // Nothing below runs while locked, so pressing another mapped key during a drag or
                // a held key does not switch the active action.
                return actions;
            }
            // Modifier combinations never start a key action here; they only serve as modifiers
            // for mouse and wheel events.
            if (e.Modifiers != System.Windows.Forms.Keys.None)
            {
                return actions;
            }
            // The first entry from index 1 with a matching key and a non-None down bundle wins, so
            // keys set to NotAssigned are skipped and duplicate key codes resolve to the lowest
            // index.
            for (int index = 1; index < KeyMapCount; index++)
            {
                if (keyMap[index].keyCode == keyCode && keyMap[index].onKeyDown != Actions.None)
                {
                    // check if the key now pressed is assigned for this action
                    actions = keyMap[index].onKeyDown;
                    // The slide-show toggle fires only on a first press. A first press while a
                    // slide show runs returns SlideShowExit without touching the lock, a first
                    // press otherwise locks the toggle bundle and so makes IsSlideShowLocked true,
                    // and auto-repeat returns None.
                    if (actions == Actions.SlideShowToggle)
                    {
                        if (keyPressedFirstTime)
                        {
                            if (IsSlideShowLocked == true)
                            {
                                // second press exits
                                return Actions.SlideShowExit;                
                            }
                        }
                        else
                        {
                            // repeated keydown ignored
                            return Actions.None;
                        }
                    }
                    // Every found key takes the lock, even one-shot actions like NextFile, and
                    // KeyUp releases it. While a slide show runs, a different mapped key reaches
                    // this point and replaces the slide-show lock with its own entry.
                    lockedIndex = index;
                    SetLockedAction(keyMap[index].onKeyDown, keyMap[index].mode);
                    whoLocked = EnumLocked.KeyHasLocked;
                    return actions;                    
                }
            }
            // An unmapped key returns None and leaves the lock as it was.
            return actions;
        }
        /// <summary>
        /// Peeks the action assigned for the key. Does NOT lock anything.
        /// </summary>
        /// <param name="e">key event from keyboard</param>
        /// <returns>none if key has no action assigned, a bundle of actions else if pressed once. Repeated/hold on yields none.</returns>
        public Actions KeyDownPeek(KeyEventArgs e)
        {
            // Reads the same table as KeyDown but changes no field; the local keyCode below hides
            // the field of the same name.
            if (this.enabled == false)
            {
                return Actions.None;
            }
            System.Windows.Forms.Keys keyCode;
            if (e.Modifiers == System.Windows.Forms.Keys.None)
            {
                keyCode = e.KeyCode;
            }
            else
            {
                // With any modifier held the local code is None. No entry bound by the shown setup
                // has a down bundle on key None, so such a peek yields None.
                keyCode = System.Windows.Forms.Keys.None;
            }
            Actions actions = Actions.None;
            // update pan surfing on keydown and first execute by space key only, to exit panorama surfing on 2. space key press
            // while mouse panorama surfing is active continue doing as before, init only once then pressing 2. time exit panorama
            if (whoLocked == EnumLocked.KeyHasLocked &&
                lockedIndex < keyMap.Length && lockedIndex != NoActionIndex &&
                keyMap[lockedIndex].keyCode == keyCode && // only space key can init surfing
                IsPanoramaSurfingLocked == true &&
                keyMap[lockedIndex].onKeyDown == Actions.PanoramaSurfInit &&
                this.keyCodeIsPressed)
            {
                // The special answer applies only when the key entry whose down bundle is
                // PanoramaSurfInit holds the lock, surfing is running, the same key is peeked and
                // keyCodeIsPressed is set. With P locked at entry 54 under those conditions, a
                // further P peeks PanoramaSurfRun instead of PanoramaSurfInit.
                return Actions.PanoramaSurfRun;
            }
            // peek code not assigned already, do simple peek
            for (int index = 1; index < KeyMapCount; index++)
            {
                // Same first-match rule as KeyDown, but without the slide-show and repeat
                // handling, so a held key peeks its down bundle.
                if (keyMap[index].keyCode == keyCode && keyMap[index].onKeyDown != Actions.None)
                {
                    actions = keyMap[index].onKeyDown;
                    return actions;                    
                }
            }
            return actions;
        }
        /// <summary>
        /// Lookup key code in keyMap and prepare the action bundle for this key. Release locked action/state.
        /// </summary>
        /// <param name="e">key event from keyboard</param>
        /// <returns>none if key has no action assigned, action bundle else if assigned and pressed before</returns>
        public Actions KeyUp(KeyEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            // The local key code hides the field. With any modifier held it stays None, so the
            // locked key matches only when released alone, though the branches below treat both
            // cases alike.
            Actions actions = Actions.None;
            System.Windows.Forms.Keys keyCode = System.Windows.Forms.Keys.None;
            if (e.Modifiers == System.Windows.Forms.Keys.None)
            {
                keyCode = e.KeyCode;
            }
            // Only a keyboard lock is released here. A mouse lock survives key releases, and
            // External ownership or no lock returns None.
            if ( whoLocked == EnumLocked.KeyHasLocked &&
                lockedIndex < keyMap.Length && lockedIndex != NoActionIndex)
            {
                // Both branches act the same: unless panorama surfing or a slide show runs, the
                // locked entry's up bundle is returned and the owner cleared, whichever key was
                // released. With X held (entry 37), releasing X or any other key returns
                // InstantZoomThenPanExit.
                if (keyMap[lockedIndex].keyCode == keyCode)
                {
                    if (IsPanoramaSurfingLocked == false && IsSlideShowLocked == false)
                    {
                        actions = keyMap[lockedIndex].onKeyUp;
                        // Only index and owner are cleared. The stored bundle stays in locked, but
                        // the getters hide it once both are reset.
                        lockedIndex = NoActionIndex;
                        whoLocked = EnumLocked.None;
                    }
                }
                else
                {
                    // neither same key nor slideshow/surfing, unlock anything
                    if (IsSlideShowLocked == false && IsPanoramaSurfingLocked == false)
                    {
                        actions = keyMap[lockedIndex].onKeyUp;
                        lockedIndex = NoActionIndex;
                        whoLocked = EnumLocked.None;
                    }
                }
            }
            // Key state is cleared on every release, including releases of modifiers and of keys
            // that hold no lock, so the next KeyDown counts as a first press and mouse lookups see
            // no modifier.
            this.keyCode = System.Windows.Forms.Keys.None;
            keyModifier = System.Windows.Forms.Keys.None;
            keyCodeIsPressed = false;
            return actions;
        }
        /// <summary>
        /// Lookup mouse buttons and modifier in mouseMap and prepare the action bundle for this button. Prepares possible mouse move and mouse up, locks mouse actions.
        /// </summary>
        /// <param name="e">mouse event from mouse</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseDown(MouseEventArgs e)
        {
            // Returns None while disabled, leaving any earlier lock unchanged.
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;
            if (whoLocked == EnumLocked.External)
            {
                return actions;
            }
            // Any existing lock, from a key still held or another button still down, blocks a new
            // mouse action. During a running slide show or panorama surf this blocks every button.
            if (lockedIndex != NoActionIndex)
            {
                return actions;
            }
            for (int index = 1; index < MouseMapCount; index++)
            {
                // The button must match exactly and the modifier comes from the last KeyDown. With
                // Control recorded, a right press matches entry 5 and returns ZoomSelectRectInit;
                // with Control and Shift together no entry matches and None is returned.
                if ((mouseMap[index].buttons == e.Button) && (mouseMap[index].keyModifier == keyModifier))
                {
                    // combination of mouse buttons and key modifier is found
                    lockedIndex = index;
                    // Every match takes the lock, even side buttons whose whole action happens on
                    // the down event, so their MouseUp later returns the None click-up bundle and
                    // releases it.
                    SetLockedAction(mouseMap[index].onMouseDown, mouseMap[index].mode);
                    actions = mouseMap[index].onMouseDown;
                    whoLocked = EnumLocked.MouseHasLocked;
                    return actions;                    
                }
            }
            // No match leaves the lock free, so an unmapped button combination does not block
            // later presses.
            return actions;
        }
        /// <summary>
        /// Peeks the action assigned for the mouse button. Does NOT lock anything
        /// </summary>
        /// <param name="e">mouse event from mouse</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseDownPeek(MouseEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            // Same lookup as MouseDown, without the lock and External checks, so it answers even
            // during a drag or a held key.
            Actions actions = Actions.None;
            // search for combination of mouse buttons and key modifier
            for (int index = 1; index < MouseMapCount; index++)
            {
                if ((mouseMap[index].buttons == e.Button) &&
                    (mouseMap[index].keyModifier == keyModifier))
                {
                    actions = mouseMap[index].onMouseDown;
                    return actions;                    
                }
            }
            return actions;
        }
        /// <summary>
        /// Lookup mouse buttons and modifier in mouseMap and assign the action bundle for this button. Release locked action.
        /// </summary>
        /// <param name="e">mouse event from mouse</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseUp(MouseEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;            
            // Releasing a button never ends a keyboard lock or an External one.
            if (whoLocked == EnumLocked.KeyHasLocked || whoLocked == EnumLocked.External)
            {
                return actions;
            }
            if (lockedIndex == NoActionIndex)
            {
                return actions;
            }
            // Releasing a button other than the locking one returns None and keeps the lock, so a
            // drag continues until its own button comes up.
            if (whoLocked == EnumLocked.MouseHasLocked &&
                lockedIndex < mouseMap.Length &&
                mouseMap[lockedIndex].buttons == e.Button)
            {
                // unlock panning/scrolling
                if (mouseMoveLocked)
                {
                    actions = mouseMap[lockedIndex].onMouseMoveUp;
                }
                else
                {
                    actions = mouseMap[lockedIndex].onMouseClickUp;
                }
                // PanoramaSurfInit as release bundle turns the button into a toggle. The first
                // release stores PanoramaSurfInit and keeps index and owner so the mode survives.
                // The next release of the same button, whose press MouseDown ignores because of
                // that lock, returns PanoramaSurfExit, and the lock stays set in that case too.
                if (actions ==  Actions.PanoramaSurfInit)
                {
                    if (IsPanoramaSurfingLocked)
                    {
                        // 2. press use mouse down not up
                        // continue surfing, do not reset, this avoids make panorama surfing exit
                        actions = Actions.PanoramaSurfExit;
                    }
                    else
                    {
                        // 1. press use mouse down not up
                        SetLockedAction(Actions.PanoramaSurfInit, EnumZoomMode.Disable);
                        // do not reset, this avoids switch off panorama surfing immediately
                        return actions;
                    }
                }
                else
                {
                    // Any other release clears the drag flag, owner and index; the stored bundle
                    // stays but the getters hide it.
                    mouseMoveLocked = false;
                    whoLocked = EnumLocked.None;
                    lockedIndex = NoActionIndex;
                }
            }
            // Returns the release bundle, which is None for a click on entries such as plain left
            // whose click bundle is unset.
            return actions;
        }
        /// <summary>
        /// Peeks the action assigned for the mouse button to determine if a grid is shown.
        /// </summary>
        /// <param name="e">mouse event from mouse</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseUpPeek(MouseEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;
            // Reports the click-up bundle for the button and recorded modifier, regardless of lock
            // state or of whether the mouse moved.
            for (int index = 1; index < MouseMapCount; index++)
            {
                if ((mouseMap[index].buttons == e.Button) &&
                    (mouseMap[index].keyModifier == keyModifier))
                {
                    // combination of mouse buttons and key modifier is found
                    actions = mouseMap[index].onMouseClickUp;
                    return actions;
                }
            }
            return actions;
        }
        /// <summary>
        /// look for the combination of locked buttons, actions and pixel moved.
        /// </summary>
        /// <param name="e">mouse event</param>
        /// <param name="pixelMoved">pixel distance between mouse down and up positions</param>
        /// <returns>none if mouse button has no action and the mouse wasn't moved assigned, action else if assigned</returns>
        public Actions MouseMove(MouseEventArgs e, int pixelMoved)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;
            // External ownership and a missing lock both map movement to nothing, so a plain hover
            // returns None.
            if (whoLocked == EnumLocked.External)
            {
                return actions;
            }
            if (lockedIndex == NoActionIndex)
            {
                return actions;
            }
            if (whoLocked == EnumLocked.KeyHasLocked)
            {
                // An index past the key table calls Debugger.Break and returns None.
                if (lockedIndex >= keyMap.Length)
                {
                    System.Diagnostics.Debugger.Break();
                    // no action, return action on key down
                    return actions;
                }
                // A keyboard lock returns its move bundle on every move, with no threshold. With Z
                // held (entry 35), each move returns ZoomSmoothRun.
                actions = keyMap[lockedIndex].onMouseMove;
                return actions;
            }
            else if (whoLocked == EnumLocked.MouseHasLocked)
            {
                if (lockedIndex >= mouseMap.Length)
                {
                    // The same out-of-range guard as for keys, applied to the mouse table.
                    System.Diagnostics.Debugger.Break();
                    // no action, return action on key down
                    return actions;
                }
                // While panorama surfing or a slide show is locked, the stored bundle is returned
                // unchanged, so moves neither start a drag nor change the lock.
                if (IsPanoramaSurfingLocked || IsSlideShowLocked)
                {
                    // dont change back to mouse move action after mouse released when sufing panorama
                    return GetLockedAction;                    
                }
                // Once the drag has started, each move returns the move bundle; the threshold is
                // not checked again.
                if (mouseMoveLocked)
                {
                    actions = mouseMap[lockedIndex].onMouseMove;
                    return actions;
                }
                else
                {
                    // Crossing the threshold makes the move bundle the locked action in place of
                    // the down bundle. For the left button (entry 1, threshold 3), a move of 2
                    // pixels returns None and stays a click, while a move of 5 pixels sets the
                    // drag flag and returns the configured pan bundle.
                    if (mouseMap[lockedIndex].moveThreshold < pixelMoved)
                    {
                        // speedup will be done within panel main loop which is only allocated when mouse is moved
                        mouseMoveLocked = true;
                        SetLockedAction(mouseMap[lockedIndex].onMouseMove, mouseMap[lockedIndex].mode);
                        actions = mouseMap[lockedIndex].onMouseMove;
                        return actions;
                    }
                }
            }
            // Reached only when a mouse lock has not yet crossed its threshold, or for an owner
            // other than key or mouse.
            return actions;
        }
        /// <summary>
        /// wheel action held as map did not require locking by key or button. 
        /// This discrimination is done by whoLocked and lockedIndex arrays.
        /// </summary>
        /// <param name="e">mouse wheel event</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseWheel(MouseEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;
            // External ownership blocks the wheel like the other handlers.
            if (whoLocked == EnumLocked.External)
            {
                return actions;
            }
            // Any lock, such as a held key or a pressed button, suppresses wheel actions entirely.
            if (lockedIndex != NoActionIndex)
            {
                return actions;
            }
            // The lookup uses only the modifier from the last KeyDown and does not read the
            // event's delta or position. Control recorded selects entry 2, while Alt matches no
            // entry and returns None.
            for (int index = 1; index < WheelMapCount; index++)
            {
                if (wheelMap[index].keyModifier == keyModifier)
                {
                    actions = wheelMap[index].onMouseWheel;
                    return actions;
                }
            }
            return actions;
        }
        /// <summary>
        /// Peeks the action assigned for the mouse wheel.
        /// </summary>
        /// <param name="e">mouse wheel event</param>
        /// <returns>none if mouse button has no action assigned, action bundle else if assigned</returns>
        public Actions MouseWheelPeek(MouseEventArgs e)
        {
            if (this.enabled == false)
            {
                return Actions.None;
            }
            Actions actions = Actions.None;
            // Same modifier lookup as MouseWheel without the lock checks, so it answers even while
            // a key or button holds the lock.
            for (int index = 1; index < WheelMapCount; index++)
            {
                if (wheelMap[index].keyModifier == keyModifier)
                {
                    actions = wheelMap[index].onMouseWheel;
                    return actions;
                }
            }
            return actions;
        }
        /// <summary>
        /// For changed slide show mode, set the action to start or exit slide show.
        /// </summary>
        /// <param name="action">SlideShowToggle or SlideShowExit</param>
        public void SetSlideShow(Actions actions)
        {
            // The owning key entry is 34, which holds Space, when keyMap[2] has SlideShowToggle as
            // its down bundle, and otherwise 53, which holds S in InitDefaultCodeMap.
            int mapIndex;
            if (keyMap[2].onKeyDown == Actions.SlideShowToggle)
            {
                mapIndex = 34;
            }
            else
            {
                mapIndex = 53;
            }
            // A fresh slide show takes over the lock. An unrelated active lock calls
            // Debugger.Break and ReleaseLockedAction, whose bundle is dropped, and then the chosen
            // key entry becomes the owner. A slide show already running keeps its owner and only
            // gets a new bundle.
            if (IsSlideShowLocked == false)
            {
                if (ActionIsLocked == true)
                {
                    System.Diagnostics.Debugger.Break();
                    ReleaseLockedAction();
                }
                lockedIndex = mapIndex;
                whoLocked = EnumLocked.KeyHasLocked;
            }
            // The given bundle is stored with zoom disabled. Passing SlideShowExit stores it as
            // the locked bundle, which makes IsSlideShowLocked false while index and owner remain
            // set.
            if (actions == keyMap[mapIndex].onKeyDown)
            {
                SetLockedAction(keyMap[mapIndex].onKeyDown, EnumZoomMode.Disable);
            }
            else
            {
                SetLockedAction(actions, EnumZoomMode.Disable);
            }
        }
        /// <summary>
        /// restore panorama surfing nbefore scale change or after locked panels have been unlocked
        /// </summary>
        public void SetPanoramaSurfing(Actions actions)
        {
            int mapIndex;
            // The owner follows where PanoramaSurfInit is configured: the right-button entry 4
            // first, then the middle-button entry 7, and otherwise keyboard entry 54, which holds
            // P in the defaults.
            EnumLocked whoLockedHere = EnumLocked.MouseHasLocked;
            if (mouseMap[4].onMouseClickUp == Actions.PanoramaSurfInit)
            {
                mapIndex = 4; // right click
            }
            else if (mouseMap[7].onMouseClickUp == Actions.PanoramaSurfInit)
            {
                mapIndex = 7; // middle click
            }
            else
            {
                mapIndex = 54; // keyboard
                whoLockedHere = EnumLocked.KeyHasLocked;
            }
            // As in SetSlideShow, an unrelated lock is released first, breaking into the debugger
            // only when one is attached, and a surf already running keeps its owner.
            if (IsPanoramaSurfingLocked == false)
            {
                if (ActionIsLocked == true)
                {
                    if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
                    ReleaseLockedAction();
                }
                lockedIndex = mapIndex;
                whoLocked = whoLockedHere;
            }
            // The mouse owner compares with its click-up bundle and the keyboard owner with its
            // down bundle; in every case the given bundle ends up stored with zoom disabled.
            if (whoLockedHere == EnumLocked.MouseHasLocked)
            {
                if (actions == mouseMap[mapIndex].onMouseClickUp)
                {
                    SetLockedAction(mouseMap[mapIndex].onMouseClickUp, EnumZoomMode.Disable);
                }
                else
                {
                    SetLockedAction(actions, EnumZoomMode.Disable);
                }
            }
            else
            {
                if (actions == keyMap[mapIndex].onKeyDown)
                {
                    SetLockedAction(keyMap[mapIndex].onKeyDown, EnumZoomMode.Disable);
                }
                else
                {
                    SetLockedAction(actions, EnumZoomMode.Disable);
                }
            }
        }

        /// <summary>
        /// applies user settings of user settings object
        /// </summary>
        public void ApplySettings()
        {
            // use panning a.k.a sampling or scrollbar panning
            UseFreehandPanning = Properties.Settings.Default.UseFreehandPanning;
            // space key has many meanings
            SpaceKeyMode((EnumSpaceKeyIndex)Properties.Settings.Default.SpaceKeyIndex, 34);
            // both mouse buttons can be different or same action
            LeftClickMode((EnumLeftClickIndex)Properties.Settings.Default.LeftClickIndex, 1);
            // The same left-click setting also goes to Shift plus left (entry 2), so both left
            // entries click alike. Only onMouseClickUp changes, while their press and drag bundles
            // keep their defaults.
            LeftClickMode((EnumLeftClickIndex)Properties.Settings.Default.LeftClickIndex, 2);//shiftKey
            // same as above
            MiddleRightClickMode((EnumMiddleRightClickIndex)Properties.Settings.Default.MiddleClickIndex, 7);
            // Middle click and Shift plus middle (entry 9) share the middle setting and have only
            // their click-up bundle replaced; Control plus middle (entry 8) keeps its default.
            MiddleRightClickMode((EnumMiddleRightClickIndex)Properties.Settings.Default.MiddleClickIndex, 9);//shiftKey
            // Plain right click (entry 4). Choosing panorama surfing here makes SetPanoramaSurfing
            // pick this entry as owner.
            MiddleRightClickMode((EnumMiddleRightClickIndex)Properties.Settings.Default.RightClickIndex, 4);
            // The two side buttons (entries 10 and 11) get separate settings that act on the press
            // rather than the release.
            SideButtonMode((EnumSideButtonClickIndex)Properties.Settings.Default.SideButton1Index, 10);
            SideButtonMode((EnumSideButtonClickIndex)Properties.Settings.Default.SideButton2Index, 11);
        }

        /// <summary>
        /// Each call binds a key pair to entries n and n+1: left/right at 4 and 5, up/down at 6 and
        /// 7, home/end at 8 and 9, page up/down at 10 and 11.
        /// </summary>
        public void CursorPageSettings()
        {
            CursorPageKeyMode((EnumCursorPageKeyIndex)Properties.Settings.Default.CursorLeftRightIndex, 4, System.Windows.Forms.Keys.Left, System.Windows.Forms.Keys.Right);
            CursorPageKeyMode((EnumCursorPageKeyIndex)Properties.Settings.Default.CursorUpDownIndex, 6, System.Windows.Forms.Keys.Up, System.Windows.Forms.Keys.Down);
            CursorPageKeyMode((EnumCursorPageKeyIndex)Properties.Settings.Default.HomeEndKeyIndex, 8, System.Windows.Forms.Keys.Home, System.Windows.Forms.Keys.End);
            CursorPageKeyMode((EnumCursorPageKeyIndex)Properties.Settings.Default.PageUpDownIndex, 10, System.Windows.Forms.Keys.PageUp, System.Windows.Forms.Keys.PageDown);
        }

        /// <summary>
        /// Enter and Tab use entries 2 and 3, F1 to F12 entries 12 to 23, and the digit keys 1 to 0
        /// entries 24 to 33. Each key code is written even when its setting leaves the key
        /// unassigned.
        /// </summary>
        public void FKeySettings()
        {
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.EnterKeyIndex, 2, System.Windows.Forms.Keys.Enter);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.TabKeyIndex, 3, System.Windows.Forms.Keys.Tab);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F1Index, 12, System.Windows.Forms.Keys.F1);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F2Index, 13, System.Windows.Forms.Keys.F2);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F3Index, 14, System.Windows.Forms.Keys.F3);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F4Index, 15, System.Windows.Forms.Keys.F4);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F5Index, 16, System.Windows.Forms.Keys.F5);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F6Index, 17, System.Windows.Forms.Keys.F6);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F7Index, 18, System.Windows.Forms.Keys.F7);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F8Index, 19, System.Windows.Forms.Keys.F8);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F9Index, 20, System.Windows.Forms.Keys.F9);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F10Index, 21, System.Windows.Forms.Keys.F10);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F11Index, 22, System.Windows.Forms.Keys.F11);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.F12Index, 23, System.Windows.Forms.Keys.F12);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D1Index, 24, System.Windows.Forms.Keys.D1);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D2Index, 25, System.Windows.Forms.Keys.D2);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D3Index, 26, System.Windows.Forms.Keys.D3);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D4Index, 27, System.Windows.Forms.Keys.D4);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D5Index, 28, System.Windows.Forms.Keys.D5);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D6Index, 29, System.Windows.Forms.Keys.D6);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D7Index, 30, System.Windows.Forms.Keys.D7);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D8Index, 31, System.Windows.Forms.Keys.D8);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D9Index, 32, System.Windows.Forms.Keys.D9);
            FKeyMode((EnumFKeyIndex)Properties.Settings.Default.D0Index, 33, System.Windows.Forms.Keys.D0);
        }

        /// <summary>
        /// Wheel entry 1 is the plain wheel, 2 the Control wheel and 3 the Shift wheel, matching
        /// the modifiers set by InitDefaultCodeMap.
        /// </summary>
        public void WheelSettings()
        {
            WheelMode((EnumMouseWheelIndex)Properties.Settings.Default.WheelDefaultIndex, 1);
            WheelMode((EnumMouseWheelIndex)Properties.Settings.Default.WheelCtrlIndex, 2);//controlKey
            WheelMode((EnumMouseWheelIndex)Properties.Settings.Default.WheelShiftIndex, 3);//shiftKey
        }
        /// <summary>
        /// Store assignment cursor and page keys commands.
        /// </summary>
        /// <param name="index">selection index of left/right, up/down, home/end, page up/down</param>
        /// <param name="mapIndex">keyMap index starting with left/right, continuing with up/down etc.</param>
        /// <param name="k0">first key of set to modify, greater than; left, up, home, pageup</param>
        /// <param name="k1">second key of set, less than; right, down, end, pagedown</param>
        private void CursorPageKeyMode(EnumCursorPageKeyIndex index, int mapIndex, System.Windows.Forms.Keys k0, System.Windows.Forms.Keys k1)
        {
            // Key codes are bound before the switch, so even an unhandled setting value binds both
            // keys, which keep whatever bundles they had.
            keyMap[mapIndex].keyCode = k0;
            keyMap[mapIndex + 1].keyCode = k1;
            // Only down and repeat bundles are set. onKeyUp, onMouseMove and mode stay as
            // InitDefaultCodeMap left them, so these keys have no release or mouse-move behaviour.
            switch (index)
            {
                // Navigation choices leave onKeyRepeat None, so holding the key acts once. The
                // image, zoom, rotate and scroll choices below repeat the same bundle on every
                // auto-repeat.
                case EnumCursorPageKeyIndex.FirstLastFileInList:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFirstFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex + 1].onKeyDown = Actions.SelectLastFile;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.None;
                    break;
                case EnumCursorPageKeyIndex.PrevNextFolder:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFilePrevFolder;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex + 1].onKeyDown = Actions.SelectFileNextFolder;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.None;
                    break;
                // A mixed pair: the first key goes to the first file and the second key to the
                // next folder.
                case EnumCursorPageKeyIndex.FirstFileNextFolder:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFirstFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex + 1].onKeyDown = Actions.SelectFileNextFolder;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.None;
                    break;
                case EnumCursorPageKeyIndex.PreviousNextFile:
                    keyMap[mapIndex].onKeyDown = Actions.PreviousFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex + 1].onKeyDown = Actions.NextFile;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.None;
                    break;
                case EnumCursorPageKeyIndex.PreviousNextImage:
                    keyMap[mapIndex].onKeyDown = Actions.PreviousImage;
                    keyMap[mapIndex].onKeyRepeat = Actions.PreviousImage;
                    keyMap[mapIndex + 1].onKeyDown = Actions.NextImage;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.NextImage;
                    break;
                // ZoomStepOutIn and ZoomStepInOut differ only in which key of the pair zooms in.
                case EnumCursorPageKeyIndex.ZoomStepOutIn:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomOutSlotKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.ZoomOutSlotKeyboard;
                    keyMap[mapIndex + 1].onKeyDown = Actions.ZoomInSlotKeyboard;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.ZoomInSlotKeyboard;
                    break;
                case EnumCursorPageKeyIndex.ZoomStepInOut:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomInSlotKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.ZoomInSlotKeyboard;
                    keyMap[mapIndex + 1].onKeyDown = Actions.ZoomOutSlotKeyboard;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.ZoomOutSlotKeyboard;
                    break;
                case EnumCursorPageKeyIndex.RotateCounterclockClockwise:
                    keyMap[mapIndex].onKeyDown = Actions.RotateCCW;
                    keyMap[mapIndex].onKeyRepeat = Actions.RotateCCW;
                    keyMap[mapIndex + 1].onKeyDown = Actions.RotateCW;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.RotateCW;
                    break;
                // The scroll choices step along one axis, decreasing on the first key and
                // increasing on the second. With the left/right pair, Left gives KeyScrollDecX and
                // Right gives KeyScrollIncX.
                case EnumCursorPageKeyIndex.ScrollKeyLeftRight:
                    keyMap[mapIndex].onKeyDown = Actions.KeyScrollDecX;
                    keyMap[mapIndex].onKeyRepeat = Actions.KeyScrollDecX;
                    keyMap[mapIndex + 1].onKeyDown = Actions.KeyScrollIncX;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.KeyScrollIncX;
                    break;
                case EnumCursorPageKeyIndex.ScrollKeyUpDown:
                    keyMap[mapIndex].onKeyDown = Actions.KeyScrollDecY;
                    keyMap[mapIndex].onKeyRepeat = Actions.KeyScrollDecY;
                    keyMap[mapIndex + 1].onKeyDown = Actions.KeyScrollIncY;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.KeyScrollIncY;
                    break;
                case EnumCursorPageKeyIndex.ScrollWheelLeftRight:
                    keyMap[mapIndex].onKeyDown = Actions.KeyWheelScrollDecX;
                    keyMap[mapIndex].onKeyRepeat = Actions.KeyWheelScrollDecX;
                    keyMap[mapIndex + 1].onKeyDown = Actions.KeyWheelScrollIncX;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.KeyWheelScrollIncX;
                    break;
                case EnumCursorPageKeyIndex.ScrollWheelUpDown:
                    keyMap[mapIndex].onKeyDown = Actions.KeyWheelScrollDecY;
                    keyMap[mapIndex].onKeyRepeat = Actions.KeyWheelScrollDecY;
                    keyMap[mapIndex + 1].onKeyDown = Actions.KeyWheelScrollIncY;
                    keyMap[mapIndex + 1].onKeyRepeat = Actions.KeyWheelScrollIncY;
                    break;
                // An unhandled value keeps the bundles from earlier settings or the defaults.
                default:
                    break;
            }
        }

        /// <summary>
        /// Store assignment space key commands.
        /// </summary>
        /// <param name="index">selection index of actions to use</param>
        /// <param name="mapIndex">map index to modify, greater than</param>
        private void SpaceKeyMode(EnumSpaceKeyIndex index, int mapIndex)
        {
            // Entry 34 gets its key code from InitDefaultCodeMap, and this method sets only its
            // five action fields. Every case sets all five, so changing the setting leaves nothing
            // of the previous choice.
            switch (index)
            {
                // Hold-style choices lock on press, return their Run bundle on each mouse move
                // while held, and exit on release. With UseSmoothZoom, holding space gives
                // ZoomSmoothKeyboard, then ZoomSmoothRun per move, then ZoomSmoothExit on release,
                // zooming at the cursor.
                case EnumSpaceKeyIndex.UseInstantZoom:
                    keyMap[mapIndex].onKeyDown = Actions.InstantZoomThenPanKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex].onMouseMove = Actions.InstantZoomThenPanRun;
                    keyMap[mapIndex].onKeyUp = Actions.InstantZoomThenPanExit;
                    keyMap[mapIndex].mode = EnumZoomMode.Disable;
                    break;
                case EnumSpaceKeyIndex.UseSmoothZoom:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomSmoothKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex].onMouseMove = Actions.ZoomSmoothRun;
                    keyMap[mapIndex].onKeyUp = Actions.ZoomSmoothExit;
                    keyMap[mapIndex].mode = EnumZoomMode.AtCursor;
                    break;
                case EnumSpaceKeyIndex.UsePanSurfing:
                    keyMap[mapIndex].onKeyDown = Actions.PanSurfKeyboardInit;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    // mouse panning disables key surfing, while keyboard panning will not work when mouse down
                    keyMap[mapIndex].onMouseMove = Actions.PanSurfRun;
                    keyMap[mapIndex].onKeyUp = Actions.PanSurfExit;
                    keyMap[mapIndex].mode = EnumZoomMode.Disable;
                    break;
                // One-shot choices have no release or move bundle. KeyDown still takes the key
                // lock and KeyUp releases it, returning None.
                case EnumSpaceKeyIndex.NextFile:
                    keyMap[mapIndex].onKeyDown = Actions.NextFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex].onMouseMove = Actions.None;
                    keyMap[mapIndex].onKeyUp = Actions.None;
                    keyMap[mapIndex].mode = EnumZoomMode.Disable;
                    break;
                // With the toggle, KeyDown applies its first-press rule: the first press starts
                // the slide show and the next first press returns SlideShowExit.
                case EnumSpaceKeyIndex.ToggleSlideShow:
                    keyMap[mapIndex].onKeyDown = Actions.SlideShowToggle;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    keyMap[mapIndex].onMouseMove = Actions.None;
                    keyMap[mapIndex].onKeyUp = Actions.None;
                    keyMap[mapIndex].mode = EnumZoomMode.Disable;
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Store assignment function key commands.
        /// </summary>
        /// <param name="index">selection index of actions to use</param>
        /// <param name="mapIndex">map index to modify, greater than</param>
        /// <param name="key">keyboard key for this modification</param>
        private void FKeyMode(EnumFKeyIndex index, int mapIndex, System.Windows.Forms.Keys key)
        {
            // The key code is bound first. The switch sets only onKeyDown and onKeyRepeat, leaving
            // onKeyUp, onMouseMove and mode as InitDefaultCodeMap left them.
            keyMap[mapIndex].keyCode = key;
            switch (index)
            {
                // A None down bundle makes the KeyDown lookup skip the entry, so pressing the key
                // returns None unless a later entry carries the same code.
                case EnumFKeyIndex.NotAssigned:
                    keyMap[mapIndex].onKeyDown = Actions.None;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ShowHelp:
                    keyMap[mapIndex].onKeyDown = Actions.ShowHelp;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ShowFileProperties:
                    keyMap[mapIndex].onKeyDown = Actions.ShowFileProperties;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.OpenConfig:
                    keyMap[mapIndex].onKeyDown = Actions.ShowConfig;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.OpenFiles:
                    keyMap[mapIndex].onKeyDown = Actions.ShowFileDialog;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.FirstFileInList:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFirstFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.LastFileInList:
                    keyMap[mapIndex].onKeyDown = Actions.SelectLastFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.FirstFileNextFolder:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFileNextFolder;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.FirstFilePrevFolder:
                    keyMap[mapIndex].onKeyDown = Actions.SelectFilePrevFolder;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.NextFile:
                    keyMap[mapIndex].onKeyDown = Actions.NextFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.PreviousFile:
                    keyMap[mapIndex].onKeyDown = Actions.PreviousFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                // NextImage and the fit-to-window, 100 percent, instant zoom, zoom-step and rotate
                // choices repeat on auto-repeat; all other choices fire once per press.
                case EnumFKeyIndex.NextImage:
                    keyMap[mapIndex].onKeyDown = Actions.NextImage;
                    keyMap[mapIndex].onKeyRepeat = Actions.NextImage;
                    break;
                case EnumFKeyIndex.DeleteImage:
                    keyMap[mapIndex].onKeyDown = Actions.DeleteCurrentFile;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ToggleSlideShow:
                    keyMap[mapIndex].onKeyDown = Actions.SlideShowToggle;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.TogglePlayImages:
                    keyMap[mapIndex].onKeyDown = Actions.TogglePlayImages;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.TogglePlaySpeed:
                    keyMap[mapIndex].onKeyDown = Actions.TogglePlaySpeed;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                // A function key bound to panorama surfing stores PanoramaSurfInit as its down
                // bundle, which the surfing check in KeyDownPeek looks for.
                case EnumFKeyIndex.TogglePanoramaSurfing:
                    keyMap[mapIndex].onKeyDown = Actions.PanoramaSurfInit;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ToggleFullscreen:
                    keyMap[mapIndex].onKeyDown = Actions.ToggleFullScreen;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ToggleThumbPanel:
                    keyMap[mapIndex].onKeyDown = Actions.ToggleThumbPanel;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.ToggleLockZoom:
                    keyMap[mapIndex].onKeyDown = Actions.ToggleLockZoom;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.FitInWindow:
                    keyMap[mapIndex].onKeyDown = Actions.FitInWindow;
                    keyMap[mapIndex].onKeyRepeat = Actions.None;
                    break;
                case EnumFKeyIndex.FitToWindow:
                    keyMap[mapIndex].onKeyDown = Actions.FitToWindowClick;
                    keyMap[mapIndex].onKeyRepeat = Actions.FitToWindowClick;
                    break;
                case EnumFKeyIndex.At100Percent:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomOrigSizeClick;
                    keyMap[mapIndex].onKeyRepeat = Actions.ZoomOrigSizeClick;
                    break;
                case EnumFKeyIndex.AtInstantZoom:
                    keyMap[mapIndex].onKeyDown = Actions.InstantZoomClick;
                    keyMap[mapIndex].onKeyRepeat = Actions.InstantZoomClick;
                    break;
                case EnumFKeyIndex.ZoomStepIn:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomInSlotKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.ZoomInSlotKeyboard;
                    break;
                case EnumFKeyIndex.ZoomStepOut:
                    keyMap[mapIndex].onKeyDown = Actions.ZoomOutSlotKeyboard;
                    keyMap[mapIndex].onKeyRepeat = Actions.ZoomOutSlotKeyboard;
                    break;
                case EnumFKeyIndex.RotateClockwise:
                    keyMap[mapIndex].onKeyDown = Actions.RotateCW;
                    keyMap[mapIndex].onKeyRepeat = Actions.RotateCW;
                    break;
                case EnumFKeyIndex.RotateCounterclockwise:
                    keyMap[mapIndex].onKeyDown = Actions.RotateCCW;
                    keyMap[mapIndex].onKeyRepeat = Actions.RotateCCW;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets only the click-up bundle of the given left-button entry. A click therefore still
        /// sends ZoomSmoothOrPanInit on press before this bundle on release, and an unhandled value
        /// keeps the previous bundle.
        /// </summary>
        private void LeftClickMode(EnumLeftClickIndex index, int mapIndex)
        {
            switch (index)
            {
                case EnumLeftClickIndex.ToggleFitInFitToWindow:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleFitInFitToWindow;
                    break;
                case EnumLeftClickIndex.ToggleLoadZoom100Percent:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleLoadZoom100Percent;
                    break;
                case EnumLeftClickIndex.ToggleLoadZoomInstantZoom:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleLoadZoomInstantZoom;
                    break;
                case EnumLeftClickIndex.ToggleLoadZoomFitIn:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleLoadZoomFitIn;
                    break;
                case EnumLeftClickIndex.ToggleLoadZoomFitTo:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleLoadZoomFitTo;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets only the click-up bundle, which MouseUp returns when the button is released within
        /// its move threshold. A right click set to OpenFiles sends SelectRectOrPanSurfInit on
        /// press and ShowFileDialog on release.
        /// </summary>
        private void MiddleRightClickMode(EnumMiddleRightClickIndex index, int mapIndex)
        {
            switch (index)
            {
                case EnumMiddleRightClickIndex.OpenFiles:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ShowFileDialog;
                    break;
                case EnumMiddleRightClickIndex.NextFile:
                    mouseMap[mapIndex].onMouseClickUp = Actions.NextFile;
                    break;
                case EnumMiddleRightClickIndex.PreviousFile:
                    mouseMap[mapIndex].onMouseClickUp = Actions.PreviousFile;
                    break;
                case EnumMiddleRightClickIndex.NextImage:
                    mouseMap[mapIndex].onMouseClickUp = Actions.NextImage;
                    break;
                // PanoramaSurfInit as click-up bundle switches on the toggle handling in MouseUp
                // and makes this entry the owner candidate in SetPanoramaSurfing.
                case EnumMiddleRightClickIndex.TogglePanoramaSurfing:
                    mouseMap[mapIndex].onMouseClickUp = Actions.PanoramaSurfInit;
                    break;
                case EnumMiddleRightClickIndex.ToggleFullscreen:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleFullScreen;
                    break;
                case EnumMiddleRightClickIndex.ToggleThumbPanel:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleThumbPanel;
                    break;
                case EnumMiddleRightClickIndex.ToggleLockZoom:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ToggleLockZoom;
                    break;
                case EnumMiddleRightClickIndex.FitInWindow:
                    mouseMap[mapIndex].onMouseClickUp = Actions.FitInWindow;
                    break;
                case EnumMiddleRightClickIndex.FitToWindow:
                    mouseMap[mapIndex].onMouseClickUp = Actions.FitToWindowClick;
                    break;
                case EnumMiddleRightClickIndex.At100Percent:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ZoomOrigSizeClick;
                    break;
                case EnumMiddleRightClickIndex.AtInstantZoom:
                    mouseMap[mapIndex].onMouseClickUp = Actions.InstantZoomClick;
                    break;
                case EnumMiddleRightClickIndex.ZoomStepIn:
                    mouseMap[mapIndex].onMouseClickUp = Actions.ZoomInSlotClick;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Side buttons act through the down bundle, so MouseDown returns the action at once. Their
        /// threshold of 0 means any move of one pixel or more sets the drag flag, with a None move
        /// bundle.
        /// </summary>
        private void SideButtonMode(EnumSideButtonClickIndex index, int mapIndex)
        {
            switch (index)
            {
                case EnumSideButtonClickIndex.OpenFiles:
                    mouseMap[mapIndex].onMouseDown = Actions.ShowFileDialog;
                    break;
                case EnumSideButtonClickIndex.FirstFileInList:
                    mouseMap[mapIndex].onMouseDown = Actions.SelectFirstFile;
                    break;
                case EnumSideButtonClickIndex.LastFileInList:
                    mouseMap[mapIndex].onMouseDown = Actions.SelectLastFile;
                    break;
                case EnumSideButtonClickIndex.FirstFileNextFolder:
                    mouseMap[mapIndex].onMouseDown = Actions.SelectFileNextFolder;
                    break;
                case EnumSideButtonClickIndex.FirstFilePrevFolder:
                    mouseMap[mapIndex].onMouseDown = Actions.SelectFilePrevFolder;
                    break;
                case EnumSideButtonClickIndex.NextFile:
                    mouseMap[mapIndex].onMouseDown = Actions.NextFile;
                    break;
                case EnumSideButtonClickIndex.PreviousFile:
                    mouseMap[mapIndex].onMouseDown = Actions.PreviousFile;
                    break;
                case EnumSideButtonClickIndex.NextImage:
                    mouseMap[mapIndex].onMouseDown = Actions.NextImage;
                    break;
                case EnumSideButtonClickIndex.PreviousImage:
                    mouseMap[mapIndex].onMouseDown = Actions.PreviousImage;
                    break;
                case EnumSideButtonClickIndex.ZoomStepIn:
                    mouseMap[mapIndex].onMouseDown = Actions.ZoomInSlotClick;
                    break;
                case EnumSideButtonClickIndex.ZoomStepOut:
                    mouseMap[mapIndex].onMouseDown = Actions.ZoomOutSlotClick;
                    break;
                case EnumSideButtonClickIndex.RotateClockwise:
                    mouseMap[mapIndex].onMouseDown = Actions.RotateCW;
                    break;
                case EnumSideButtonClickIndex.RotateCounterclockwise:
                    mouseMap[mapIndex].onMouseDown = Actions.RotateCCW;
                    break;
                case EnumSideButtonClickIndex.ToggleFullscreen:
                    mouseMap[mapIndex].onMouseDown = Actions.ToggleFullScreen;
                    break;
                case EnumSideButtonClickIndex.ToggleThumbPanel:
                    mouseMap[mapIndex].onMouseDown = Actions.ToggleThumbPanel;
                    break;
                case EnumSideButtonClickIndex.ToggleLockZoom:
                    mouseMap[mapIndex].onMouseDown = Actions.ToggleLockZoom;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Fills the wheel bundle of one modifier entry; an unhandled value keeps the previous
        /// bundle.
        /// </summary>
        private void WheelMode(EnumMouseWheelIndex index, int mapIndex)
        {
            switch (index)
            {
                case EnumMouseWheelIndex.FileSelectWheel:
                    wheelMap[mapIndex].onMouseWheel = Actions.FileSelectWheel;
                    break;
                case EnumMouseWheelIndex.ImageSelectWheel:
                    wheelMap[mapIndex].onMouseWheel = Actions.ImageSelectWheel;
                    break;
                case EnumMouseWheelIndex.FolderSelectWheel:
                    wheelMap[mapIndex].onMouseWheel = Actions.FolderSelectWheel;
                    break;
                case EnumMouseWheelIndex.ZoomSlotWheel:
                    wheelMap[mapIndex].onMouseWheel = Actions.ZoomSlotWheel;
                    break;
                case EnumMouseWheelIndex.ScrollWheel:
                    wheelMap[mapIndex].onMouseWheel = Actions.ScrollWheel;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Write-only switch for which drag style plain left and Shift plus left use. True gives
        /// plain left freehand panning and Shift plus left scrollbar panning, and false the
        /// reverse.
        /// </summary>
        public bool UseFreehandPanning
        {
            set
            {
                if (value == true)
                {
                    mouseMap[1].onMouseMove = Actions.ZoomSmoothOrPanFreehandRun;
                    mouseMap[2].onMouseMove = Actions.ZoomSmoothOrPanScrollbarRun;
                }
                else
                {
                    mouseMap[1].onMouseMove = Actions.ZoomSmoothOrPanScrollbarRun;
                    mouseMap[2].onMouseMove = Actions.ZoomSmoothOrPanFreehandRun;
                }
            }
        }
        /// <summary>
        /// Initialisation must be done step by step not in one assign statement.
        /// Index zero must not but initialized but left to NoAction.
        /// </summary>
        private void InitDefaultCodeMap()
        {

            // do default initializing per index and set all other
            // this is more for possible change latest versions then doing all indices
            mouseMap[0].buttons = MouseButtons.None;
            // Entry 0 mirrors NoActionIndex: it is filled with no button and no actions, and
            // lookups start at 1 so it never matches.
            mouseMap[0].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[0].onMouseDown = Actions.None;
            mouseMap[0].onMouseMove = Actions.None;
            mouseMap[0].onMouseClickUp = Actions.None;
            mouseMap[0].onMouseMoveUp = Actions.None;
            mouseMap[0].moveThreshold = 0;
            mouseMap[0].keyReturnsLocked = false;
            mouseMap[0].mode = EnumZoomMode.Disable;

            // Plain left and Shift plus left drag to pan or zoom after a 3-pixel threshold.
            // LeftClickMode later changes their click bundle and UseFreehandPanning their move
            // bundle.
            mouseMap[1].buttons = MouseButtons.Left;
            mouseMap[1].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[1].onMouseDown = Actions.ZoomSmoothOrPanInit;
            mouseMap[1].onMouseMove = Actions.ZoomSmoothOrPanScrollbarRun;
            mouseMap[1].onMouseClickUp = Actions.None;
            mouseMap[1].onMouseMoveUp = Actions.ZoomSmoothExit;
            mouseMap[1].moveThreshold = 3;
            mouseMap[1].keyReturnsLocked = false;
            mouseMap[1].mode = EnumZoomMode.ToCenter;

            mouseMap[2].buttons = MouseButtons.Left;
            mouseMap[2].keyModifier = System.Windows.Forms.Keys.Shift;
            mouseMap[2].onMouseDown = Actions.ZoomSmoothOrPanInit;
            mouseMap[2].onMouseMove = Actions.ZoomSmoothOrPanFreehandRun;
            mouseMap[2].onMouseClickUp = Actions.None;
            mouseMap[2].onMouseMoveUp = Actions.ZoomSmoothExit;
            mouseMap[2].moveThreshold = 3;
            mouseMap[2].keyReturnsLocked = false;
            mouseMap[2].mode = EnumZoomMode.ToCenter;

            // Control plus left uses threshold 1 and the same exit bundle for click and drag, so
            // any release ends instant zoom.
            mouseMap[3].buttons = MouseButtons.Left;
            mouseMap[3].keyModifier = System.Windows.Forms.Keys.Control;
            mouseMap[3].onMouseDown = Actions.InstantZoomThenPanInit;
            mouseMap[3].onMouseMove = Actions.InstantZoomThenPanRun;
            mouseMap[3].onMouseClickUp = Actions.InstantZoomThenPanExit;
            mouseMap[3].onMouseMoveUp = Actions.InstantZoomThenPanExit;
            mouseMap[3].moveThreshold = 1;
            mouseMap[3].keyReturnsLocked = false;
            mouseMap[3].mode = EnumZoomMode.Disable;

            // Plain right: a drag selects a rectangle or pans, and the right-click setting
            // supplies the click-up bundle.
            mouseMap[4].buttons = MouseButtons.Right;
            mouseMap[4].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[4].onMouseDown = Actions.SelectRectOrPanSurfInit;
            mouseMap[4].onMouseMove = Actions.SelectRectOrPanSurfRun;
            mouseMap[4].onMouseClickUp = Actions.None;
            mouseMap[4].onMouseMoveUp = Actions.SelectRectOrPanSurfExit;
            mouseMap[4].moveThreshold = 3;
            mouseMap[4].keyReturnsLocked = false;
            mouseMap[4].mode = EnumZoomMode.Disable;

            // Control plus right: a drag zooms to a selected rectangle, and a click steps zoom in.
            mouseMap[5].buttons = MouseButtons.Right;
            mouseMap[5].keyModifier = System.Windows.Forms.Keys.Control;
            mouseMap[5].onMouseDown = Actions.ZoomSelectRectInit;
            mouseMap[5].onMouseMove = Actions.ZoomSelectRectOriginRun;
            mouseMap[5].onMouseClickUp = Actions.ZoomInSlotClick;
            mouseMap[5].onMouseMoveUp = Actions.ZoomSelectRectOriginExit;
            mouseMap[5].moveThreshold = 3;
            mouseMap[5].keyReturnsLocked = false;
            mouseMap[5].mode = EnumZoomMode.Disable;

            // Shift plus right: a drag pans, and a click steps zoom out.
            mouseMap[6].buttons = MouseButtons.Right;
            mouseMap[6].keyModifier = System.Windows.Forms.Keys.Shift;
            mouseMap[6].onMouseDown = Actions.PanSurfInit;
            mouseMap[6].onMouseMove = Actions.PanSurfRun;
            mouseMap[6].onMouseClickUp = Actions.ZoomOutSlotClick;
            mouseMap[6].onMouseMoveUp = Actions.PanSurfExit;
            mouseMap[6].moveThreshold = 3;
            mouseMap[6].keyReturnsLocked = false;
            mouseMap[6].mode = EnumZoomMode.Disable;

            // The middle entries share the smooth-zoom press and drag and differ in zoom mode and
            // click bundle. Plain middle uses AtCursor, Control uses Stay and fits on click, and
            // Shift uses AtCursorShift and shows original size on click.
            mouseMap[7].buttons = MouseButtons.Middle;
            mouseMap[7].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[7].onMouseDown = Actions.ZoomSmoothInit;
            mouseMap[7].onMouseMove = Actions.ZoomSmoothRun;
            mouseMap[7].onMouseClickUp = Actions.None;
            mouseMap[7].onMouseMoveUp = Actions.ZoomSmoothExit;
            mouseMap[7].moveThreshold = 3;
            mouseMap[7].keyReturnsLocked = false;
            mouseMap[7].mode = EnumZoomMode.AtCursor;

            mouseMap[8].buttons = MouseButtons.Middle;
            mouseMap[8].keyModifier = System.Windows.Forms.Keys.Control;
            mouseMap[8].onMouseDown = Actions.ZoomSmoothInit;
            mouseMap[8].onMouseMove = Actions.ZoomSmoothRun;
            mouseMap[8].onMouseClickUp = Actions.FitToWindowClick;
            mouseMap[8].onMouseMoveUp = Actions.ZoomSmoothExit;
            mouseMap[8].moveThreshold = 3;
            mouseMap[8].keyReturnsLocked = false;
            mouseMap[8].mode = EnumZoomMode.Stay;

            mouseMap[9].buttons = MouseButtons.Middle;
            mouseMap[9].keyModifier = System.Windows.Forms.Keys.Shift;
            mouseMap[9].onMouseDown = Actions.ZoomSmoothInit;
            mouseMap[9].onMouseMove = Actions.ZoomSmoothRun;
            mouseMap[9].onMouseClickUp = Actions.ZoomOrigSizeClick;
            mouseMap[9].onMouseMoveUp = Actions.ZoomSmoothExit;
            mouseMap[9].moveThreshold = 3;
            mouseMap[9].keyReturnsLocked = false;
            mouseMap[9].mode = EnumZoomMode.AtCursorShift;

            // The side buttons default to the file dialog on press, and SideButtonMode replaces
            // this down bundle from the settings.
            mouseMap[10].buttons = MouseButtons.XButton1;
            mouseMap[10].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[10].onMouseDown = Actions.ShowFileDialog;
            mouseMap[10].onMouseMove = Actions.None;
            mouseMap[10].onMouseClickUp = Actions.None;
            mouseMap[10].onMouseMoveUp = Actions.None;
            mouseMap[10].moveThreshold = 0;
            mouseMap[10].keyReturnsLocked = false;
            mouseMap[10].mode = EnumZoomMode.Disable;

            mouseMap[11].buttons = MouseButtons.XButton2;
            mouseMap[11].keyModifier = System.Windows.Forms.Keys.None;
            mouseMap[11].onMouseDown = Actions.ShowFileDialog;
            mouseMap[11].onMouseMove = Actions.None;
            mouseMap[11].onMouseClickUp = Actions.None;
            mouseMap[11].onMouseMoveUp = Actions.None;
            mouseMap[11].moveThreshold = 0;
            mouseMap[11].keyReturnsLocked = false;
            mouseMap[11].mode = EnumZoomMode.Disable;

            wheelMap[0].keyModifier = System.Windows.Forms.Keys.None; // set before use
            wheelMap[0].onMouseWheel = Actions.None;

            // Only the modifiers are fixed here; WheelSettings assigns the wheel bundles of
            // entries 1 to 3.
            wheelMap[1].keyModifier = System.Windows.Forms.Keys.None;
            wheelMap[2].keyModifier = System.Windows.Forms.Keys.Control;
            wheelMap[3].keyModifier = System.Windows.Forms.Keys.Shift;

            // do default initializing per index and set all other
            // this is a reliable fall back if new keys are added
            for (int index = 0; index < KeyMapCount; index++)
            {
                // Every key entry, including 0 and those later bound by the settings, starts with
                // no key and no actions, so an entry not bound below or by ReInit never matches.
                keyMap[index].keyCode = System.Windows.Forms.Keys.None;
                keyMap[index].onKeyDown = Actions.None;
                keyMap[index].onKeyRepeat = Actions.None;
                keyMap[index].onMouseMove = Actions.None;
                keyMap[index].onKeyUp = Actions.None;
                keyMap[index].mode = EnumZoomMode.Disable;
            }
            // Escape is entry 1, the first one searched; entries 2 to 33 are left for the settings
            // calls in ReInit.
            keyMap[1].keyCode = System.Windows.Forms.Keys.Escape;
            keyMap[1].onKeyDown = Actions.Escape;
            // Space gets only its key code here, and SpaceKeyMode supplies its actions.
            keyMap[34].keyCode = System.Windows.Forms.Keys.Space;
            // Z and Y carry identical smooth-zoom bindings: they lock on press, zoom on each mouse
            // move while held, and exit on release.
            keyMap[35].keyCode = System.Windows.Forms.Keys.Z;
            keyMap[35].onKeyDown = Actions.ZoomSmoothKeyboard;
            keyMap[35].onKeyRepeat = Actions.None;
            keyMap[35].onMouseMove = Actions.ZoomSmoothRun;
            keyMap[35].onKeyUp = Actions.ZoomSmoothExit;
            keyMap[35].mode = EnumZoomMode.AtCursor;
            keyMap[36].keyCode = System.Windows.Forms.Keys.Y;
            keyMap[36].onKeyDown = Actions.ZoomSmoothKeyboard;
            keyMap[36].onKeyRepeat = Actions.None;
            keyMap[36].onMouseMove = Actions.ZoomSmoothRun;
            keyMap[36].onKeyUp = Actions.ZoomSmoothExit;
            keyMap[36].mode = EnumZoomMode.AtCursor;
            // X and Q are hold keys like Z, for instant zoom then pan and for pan surfing
            // respectively.
            keyMap[37].keyCode = System.Windows.Forms.Keys.X;
            keyMap[37].onKeyDown = Actions.InstantZoomThenPanKeyboard;
            keyMap[37].onKeyRepeat = Actions.None;
            keyMap[37].onMouseMove = Actions.InstantZoomThenPanRun;
            keyMap[37].onKeyUp = Actions.InstantZoomThenPanExit;
            keyMap[37].mode = EnumZoomMode.Disable;
            keyMap[38].keyCode = System.Windows.Forms.Keys.Q;
            keyMap[38].onKeyDown = Actions.PanSurfKeyboardInit;
            keyMap[38].onKeyRepeat = Actions.None;
            keyMap[38].onMouseMove = Actions.PanSurfRun;
            keyMap[38].onKeyUp = Actions.PanSurfExit;
            keyMap[38].mode = EnumZoomMode.Disable;
            // The rotate and zoom-step keys repeat on auto-repeat, and the keypad and main-row
            // plus and minus map to the same zoom steps.
            keyMap[39].keyCode = System.Windows.Forms.Keys.L;
            keyMap[39].onKeyDown = Actions.RotateCCW;
            keyMap[39].onKeyRepeat = Actions.RotateCCW;
            keyMap[40].keyCode = System.Windows.Forms.Keys.R;
            keyMap[40].onKeyDown = Actions.RotateCW;
            keyMap[40].onKeyRepeat = Actions.RotateCW;
            keyMap[41].keyCode = System.Windows.Forms.Keys.Add;
            keyMap[41].onKeyDown = Actions.ZoomInSlotKeyboard;
            keyMap[41].onKeyRepeat = Actions.ZoomInSlotKeyboard;
            keyMap[42].keyCode = System.Windows.Forms.Keys.Subtract;
            keyMap[42].onKeyDown = Actions.ZoomOutSlotKeyboard;
            keyMap[42].onKeyRepeat = Actions.ZoomOutSlotKeyboard;
            keyMap[43].keyCode = System.Windows.Forms.Keys.Oemplus;
            keyMap[43].onKeyDown = Actions.ZoomInSlotKeyboard;
            keyMap[43].onKeyRepeat = Actions.ZoomInSlotKeyboard;
            keyMap[44].keyCode = System.Windows.Forms.Keys.OemMinus;
            keyMap[44].onKeyDown = Actions.ZoomOutSlotKeyboard;
            keyMap[44].onKeyRepeat = Actions.ZoomOutSlotKeyboard;
            // The remaining keys mostly fire once per press because their repeat bundle stays
            // None; Divide, M, A and V repeat.
            keyMap[45].keyCode = System.Windows.Forms.Keys.K;
            keyMap[45].onKeyDown = Actions.ToggleLockZoom;
            keyMap[46].keyCode = System.Windows.Forms.Keys.O;
            keyMap[46].onKeyDown = Actions.ShowFileDialog;
            keyMap[47].keyCode = System.Windows.Forms.Keys.Multiply;
            keyMap[47].onKeyDown = Actions.FitInWindow;
            keyMap[48].keyCode = System.Windows.Forms.Keys.C;
            keyMap[48].onKeyDown = Actions.ShowConfig;
            keyMap[49].keyCode = System.Windows.Forms.Keys.Delete;
            keyMap[49].onKeyDown = Actions.DeleteCurrentFile;
            keyMap[50].keyCode = System.Windows.Forms.Keys.Divide;
            keyMap[50].onKeyDown = Actions.ZoomOrigSizeClick;
            keyMap[50].onKeyRepeat = Actions.ZoomOrigSizeClick;
            keyMap[51].keyCode = System.Windows.Forms.Keys.Back;
            keyMap[51].onKeyDown = Actions.PreviousFile;
            keyMap[52].keyCode = System.Windows.Forms.Keys.OemPeriod;
            keyMap[52].onKeyDown = Actions.ZoomFitWrapUp;
            // S at 53 and P at 54 are the key entries SetSlideShow and SetPanoramaSurfing fall
            // back to.
            keyMap[53].keyCode = System.Windows.Forms.Keys.S;
            keyMap[53].onKeyDown = Actions.SlideShowToggle;
            keyMap[54].keyCode = System.Windows.Forms.Keys.P;
            keyMap[54].onKeyDown = Actions.PanoramaSurfInit;
            keyMap[55].keyCode = System.Windows.Forms.Keys.I;
            keyMap[55].onKeyDown = Actions.ShowFileProperties;
            keyMap[56].keyCode = System.Windows.Forms.Keys.T;
            keyMap[56].onKeyDown = Actions.ToggleThumbPanel;
            keyMap[57].keyCode = System.Windows.Forms.Keys.M;
            keyMap[57].onKeyDown = Actions.InstantZoomClick;
            keyMap[57].onKeyRepeat = Actions.InstantZoomClick;
            keyMap[58].keyCode = System.Windows.Forms.Keys.G;
            keyMap[58].onKeyDown = Actions.TogglePlayImages;
            keyMap[59].keyCode = System.Windows.Forms.Keys.A;
            keyMap[59].onKeyDown = Actions.ZoomOrigSizeClick;
            keyMap[59].onKeyRepeat = Actions.ZoomOrigSizeClick;
            keyMap[60].keyCode = System.Windows.Forms.Keys.B;
            keyMap[60].onKeyDown = Actions.FitInWindow;
            keyMap[61].keyCode = System.Windows.Forms.Keys.V;
            keyMap[61].onKeyDown = Actions.FitToWindowClick;
            keyMap[61].onKeyRepeat = Actions.FitToWindowClick;
            keyMap[62].keyCode = System.Windows.Forms.Keys.F;
            keyMap[62].onKeyDown = Actions.ToggleFullScreen;
            keyMap[63].keyCode = System.Windows.Forms.Keys.N;
            keyMap[63].onKeyDown = Actions.NextFile;
            keyMap[64].keyCode = System.Windows.Forms.Keys.H;
            keyMap[64].onKeyDown = Actions.ShowHelp;
            // D at 65 is the last entry, KeyMapCount minus one.
            keyMap[65].keyCode = System.Windows.Forms.Keys.D;
            keyMap[65].onKeyDown = Actions.SelectFileNextFolder;
        }
    }
}
