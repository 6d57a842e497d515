/*
 * Defines console commands for the MobileConsole debug menu. Each command's Execute builds a view
 * that lists named nodes bound to public static tuning values of game classes. An edit box is
 * filled from the current static when the view is built, and its text is parsed back into that
 * static, either on every change or when editing ends. Most handlers then run the console command
 * found under "Save" with the view's name, a key and the raw text. The level and version views
 * instead reload the first scene or switch the loader's current version. The handlers read
 * `console` only when they fire, because Execute assigns it in an object initializer after the
 * view's constructor has built the nodes.
 */
using System;
using System.Linq;
using MobileConsole;
using MobileConsole.UI;
using Nigiri;
using Assets.Scripts.Surfaces;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable IDE0051

/// <summary>
/// Console command that opens the level panel.
/// </summary>
[ExecutableCommand]
public class LevelCommand : Command
{
    /// <summary>
    /// Keeps a reference to the view built by the last Execute; running the command again replaces
    /// it with a fresh view.
    /// </summary>
    [NonSerialized]
    private LevelView levelView;

    /// <summary>
    /// Sets `console` in the object initializer, which runs after the LevelView constructor, so
    /// node handlers must not use it during construction.
    /// </summary>
    public override void Execute()
    {
        levelView = new LevelView()
        {
            console = console
        };
    }

    /// <summary>
    /// Shows a nameless group holding the two stepping buttons; both route through LoadLevel with a
    /// step of -1 or +1.
    /// </summary>
    public class LevelView : ViewBuilder
    {
        private Node infoGroup;
        private GenericNodeView info;

        public LevelView()
        {
            name = "Levels";
            // The GroupNode has no name, so only its two child nodes give the panel its labels.
            nodes = new Node[]
            {
                new GroupNode()
                {
                    nodes = new Node[]
                    {
                        new GenericNode()
                        {
                            name = "Previus",
                            onClick = PreviusLevel
                        },
                        new GenericNode()
                        {
                            name = "Next",
                            onClick = NextLevel
                        },
                    }
                }
            };
        }

        /// <summary>
        /// The node view argument is unused; the click only picks the step direction.
        /// </summary>
        public void NextLevel(GenericNodeView nodeView)
        {
            LoadLevel(1);
        }

        /// <summary>
        /// Steps back by one; LoadLevel's clamp keeps the first level from going negative.
        /// </summary>
        public void PreviusLevel(GenericNodeView nodeView)
        {
            LoadLevel(-1);
        }

        /// <summary>
        /// Steps the saved level (never below the first) and loads the game again at it.
        /// </summary>
        private void LoadLevel(int direction)
        {
            // Starts from the level number LevelsController reports, not from the stored value.
            // Example: current 3 with direction -1 stores 2; current 0 with direction -1 gives
            // Max(0, -1) = 0.
            PlayerData.Instance.level.Value = Mathf.Max(0, LevelsController.Instance.GetCurrentLevelNumber() + direction);
            // Loads build index 0 so the game starts over and reads the level value just written.
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }

        private void ReloadInfo()
        { }

        private string GetInfo()
        {
            return "";
        }
    }
}

/// <summary>
/// Exposes the five NigiriFood statics as editable fields, updated live while typing and saved when
/// editing ends.
/// </summary>
[ExecutableCommand]
public class NigiriSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    /// <summary>
    /// Inside the handler lambdas, `name` and `console` resolve to this view's members, not to the
    /// InputNode being initialized, so every Save call here sends "Nigiri" first.
    /// </summary>
    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "Nigiri";
            nodes = new Node[]
            {
                new InputNode()
                {
                    // The box starts with the static's ToString text, which uses the current
                    // culture, and float.Parse reads it back in that same culture.
                    name = "light speed",
                    value = NigiriFood.lightSpeed.ToString(),
                    onValueChanged = (n) =>
                    {
                        // Runs on each change, so a partial entry such as an empty box or a lone
                        // "-" makes float.Parse throw before the assignment, leaving the static at
                        // its previous value.
                        NigiriFood.lightSpeed = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        // Saving waits for end of editing, so the Save command gets one call per
                        // finished edit rather than one per keystroke. The arguments are the view
                        // name, a fixed key and the raw text as typed.
                        Command.Find("Save", console).Execute(new string[] { name, "nigiriLightSpeed", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "normal speed",
                    value = NigiriFood.normalSpeed.ToString(),
                    onValueChanged = (n) =>
                    {
                        NigiriFood.normalSpeed = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        // Same pattern as the light speed field, saved under its own key.
                        Command.Find("Save", console).Execute(new string[] { name, "nigiriNormalSpeed", n.value });
                    }  
                },
                new InputNode()
                {
                    name = "step",
                    value = NigiriFood.step.ToString(),
                    onValueChanged = (n) =>
                    {
                        NigiriFood.step = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "nigiriStep", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "fix point",
                    value = NigiriFood.fixPoint.ToString(),
                    onValueChanged = (n) =>
                    {
                        NigiriFood.fixPoint = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "nigiriFixPoint", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "power force",
                    value = NigiriFood.forcePower.ToString(),
                    onValueChanged = (n) =>
                    {
                        NigiriFood.forcePower = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "nigiriForcePower", n.value });
                    } 
                },
            };
        }
    }
}

/// <summary>
/// Exposes NoodleFood tuning statics. Five fields update live and save on end edit; the slice
/// offset field changes only when editing ends.
/// </summary>
[ExecutableCommand]
public class NoodleSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            // Every Save call in this view passes this name, "Noodle", as its first argument.
            name = "Noodle";
            nodes = new Node[]
            {
                new InputNode()
                {
                    name = "new normal radius",
                    value = NoodleFood.newNormalRadius.ToString(),
                    onValueChanged = (n) =>
                    {
                        // A text that does not parse throws here, so the radius keeps its old
                        // value until the text is a valid float.
                        NoodleFood.newNormalRadius = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "noodleNewNormalRadius", n.value });
                    }
                },
                new InputNode()
                {
                    name = "new impuls radius",
                    value = NoodleFood.newImpulsRadius.ToString(),
                    onValueChanged = (n) =>
                    {
                        NoodleFood.newImpulsRadius = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "noodleNewImpulsRadius", n.value });
                    }  
                },
                new InputNode()
                {
                    name = "impuls step",
                    value = NoodleFood.impulsStep.ToString(),
                    onValueChanged = (n) =>
                    {
                        NoodleFood.impulsStep = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "noodleImpulsStep", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "normal step",
                    value = NoodleFood.normaltStep.ToString(),
                    onValueChanged = (n) =>
                    {
                        // Uses the static `normaltStep` as it is named on NoodleFood; the save key
                        // is "noodleNormalStep".
                        NoodleFood.normaltStep = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "noodleNormalStep", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "new forcing power",
                    value = NoodleFood.newForcePower.ToString(),
                    onValueChanged = (n) =>
                    {
                        NoodleFood.newForcePower = float.Parse(n.value);
                    },
                    onEndEdited = (n) =>
                    {
                        Command.Find("Save", console).Execute(new string[] { name, "noodleNewForcePower", n.value });
                    } 
                },
                new InputNode()
                {
                    name = "slice offset",
                    value = NoodleFood.sliceOffset.ToString(),
                    onEndEdited = ChangeSliceOffset 
                },
            };
        }

        /// <summary>
        /// Handles only end of editing, so the offset is parsed once per finished edit and then
        /// passed to Save under "noodleSliceOffset".
        /// </summary>
        private void ChangeSliceOffset(InputNodeView node)
        {
            // If the text does not parse, float.Parse throws before the Save call, so nothing is
            // saved for that edit.
            NoodleFood.sliceOffset = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "noodleSliceOffset", node.value });
        }
    }
}

/// <summary>
/// Edits the two OrderResult emotion borders. Each is parsed and saved only when editing ends.
/// </summary>
[ExecutableCommand]
public class OrderResultSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "OrderResult";
            nodes = new Node[]
            {
                new InputNode()
                {
                    name = "Bad emotion border",
                    value = OrderResult.badEmotionBorder.ToString(),
                    onEndEdited = ChangeBadEmotionBorder
                },
                new InputNode()
                {
                    name = "Default emotion border",
                    value = OrderResult.defaultEmotionBorder.ToString(),
                    onEndEdited = ChangeDefaultEmotionBorder
                },
            };
        }

        /// <summary>
        /// Parses first and saves second, so text that fails to parse never reaches Save.
        /// </summary>
        private void ChangeBadEmotionBorder(InputNodeView node)
        {
            OrderResult.badEmotionBorder = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "badEmotionBorder", node.value });
        }

        private void ChangeDefaultEmotionBorder(InputNodeView node)
        {
            OrderResult.defaultEmotionBorder = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "defaultEmotionBorder", node.value });
        }
    }
}

/// <summary>
/// Edits the Plate drop speed, animation speed and animation type, saving each under a key equal to
/// its Plate member name.
/// </summary>
[ExecutableCommand]
public class PlateSwitcherSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    /// <summary>
    /// The two speeds are parsed as floats, the animation type as an int.
    /// </summary>
    public class SettingsView : ViewBuilder
    {
        /// <summary>
        /// The view name "PlateSwitcher" is the first Save argument for all three fields.
        /// </summary>
        public SettingsView()
        {
            name = "PlateSwitcher";
            nodes = new Node[]
            {
                new InputNode()
                {
                    name = "Drop speed",
                    value = Plate.DropSpeed.ToString(),
                    onEndEdited = ChangeDropSpeed
                },
                new InputNode()
                {
                    name = "Drop animation speed",
                    value = Plate.DropAnimationSpeed.ToString(),
                    onEndEdited = ChangeDropAnimationSpeed
                },
                new InputNode()
                {
                    name = "Drop animation type",
                    value = Plate.DropAnimationType.ToString(),
                    onEndEdited = ChangeDropAnimationType
                },
            };
        }

        /// <summary>
        /// Parses with float.Parse, so "1.5" works while an empty box throws and leaves DropSpeed
        /// as it was.
        /// </summary>
        private void ChangeDropSpeed(InputNodeView node)
        {
            Plate.DropSpeed = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "DropSpeed", node.value });
        }

        private void ChangeDropAnimationSpeed(InputNodeView node)
        {
            Plate.DropAnimationSpeed = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "DropAnimationSpeed", node.value });
        }

        private void ChangeDropAnimationType(InputNodeView node)
        {
            // int.Parse rejects fractional text, so "1.5" throws here and neither assignment nor
            // save happens.
            Plate.DropAnimationType = int.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "DropAnimationType", node.value });
        }
    }
}

/// <summary>
/// Edits RollMover size, shape and scale-animation values, and exposes three speed presets plus
/// buttons that run the rollSpeed console command.
/// </summary>
[ExecutableCommand]
public class RollSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    /// <summary>
    /// Preset speeds indexed 0 = slow, 1 = normal, 2 = fast, starting at 20, 30 and 50. Being
    /// static, edits last for the session and are shared by every view instance.
    /// </summary>
    [NonSerialized]
    public static float[] speeds = { 20, 30, 50 };

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            // This name, "Roll Settings", is what `name` means inside all the lambdas below,
            // including those nested in the "Scale" group.
            name = "Roll Settings";
            nodes = new Node[]
            {
                new GroupNode()
                {
                    // Every field in this group, nested ones included, changes its static only on
                    // end edit.
                    name = "changeables",
                    nodes = new Node[]
                    {
                        new InputNode()
                        {
                            name = "Roll Size",
                            value = RollMover.scale.ToString(),
                            onEndEdited = (node) =>
                            {
                                // Parsing before saving means a bad entry throws and leaves both
                                // the static and the saved value untouched.
                                RollMover.scale = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "rollSize", node.value });
                            },
                        },
                        new InputNode()
                        {
                            name = "Roll Scale",
                            value = RollMover.rollSpopScale.ToString(),
                            onEndEdited = (node) =>
                            {
                                RollMover.rollSpopScale = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "rollScale", node.value });
                            },
                        },
                        new InputNode()
                        {
                            name = "Roll Top Height",
                            value = RollMover.rollTopHeight.ToString(),
                            onEndEdited = (node) =>
                            {
                                RollMover.rollTopHeight = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "rollTopHeight", node.value });
                            },
                        },
                        new InputNode()
                        {
                            name = "Roll Sign Difference",
                            value = RollMover.rollSignDiff.ToString(),
                            onEndEdited = (node) =>
                            {
                                RollMover.rollSignDiff = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "rollSignDiff", node.value });
                            },
                        },
                        new InputNode()
                        {
                            name = "Roll Strength",
                            value = RollMover.strength.ToString(),
                            onEndEdited = (node) =>
                            {
                                RollMover.strength = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "rollStrength", node.value });
                            },
                        },
                        new GroupNode()
                        {
                            name = "Scale",
                            nodes = new Node[]
                            {
                                new InputNode()
                                {
                                    // Down and Up each have scale, duration and delay, read from
                                    // and written to RollMover.ScaleSettings.down or .up.
                                    name = "Down Scale",
                                    value = RollMover.ScaleSettings.down.scale.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        // Writes through the static ScaleSettings.down member, so
                                        // the change is seen wherever RollMover reads it.
                                        RollMover.ScaleSettings.down.scale = float.Parse(node.value);
                                        Command.Find("Save", console).Execute(new string[] { name, "scaleDownScale", node.value });
                                    },
                                 },
                                new InputNode()
                                {
                                    name = "Down Duration",
                                    value = RollMover.ScaleSettings.down.duration.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        RollMover.ScaleSettings.down.duration = float.Parse(node.value);
                                        Command.Find("Save", console).Execute(new string[] { name, "scaleDownDuration", node.value });
                                    }
                                },
                                new InputNode()
                                {
                                    name = "Down Delay",
                                    value = RollMover.ScaleSettings.down.delay.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        RollMover.ScaleSettings.down.delay = float.Parse(node.value);
                                        Command.Find("Save", console).Execute(new string[] { name, "scaleDownDelay", node.value });
                                    }
                                },
                                new InputNode()
                                {
                                    name = "Up Scale",
                                    value = RollMover.ScaleSettings.up.scale.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        RollMover.ScaleSettings.up.scale = float.Parse(node.value);
                                        Command.Find("Save", console).Execute(new string[] { name, "scaleUpScale", node.value });
                                    },
                                },
                                new InputNode()
                                {
                                    name = "Up Duration",
                                    value = RollMover.ScaleSettings.up.duration.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        RollMover.ScaleSettings.up.duration = float.Parse(node.value);
                                        Command.Find("Save", console).Execute(new string[] { name, "scaleUpDuration", node.value });
                                    }
                                },
                                new InputNode()
                                {
                                    name = "Up Delay",
                                    value = RollMover.ScaleSettings.up.delay.ToString(),
                                    onEndEdited = (node) =>
                                    {
                                        RollMover.ScaleSettings.up.delay = float.Parse(node.value);
                                        // The key is written with a capital "S", unlike the other
                                        // scale keys; any reader of saved values has to use this
                                        // exact spelling.
                                        Command.Find("Save", console).Execute(new string[] { name, "ScaleUpDelay", node.value });
                                    }
                                },
                            }
                        }
                    }
                },
                new GroupNode()
                {
                    name = "Speeds",
                    nodes = new Node[]
                    {
                        new ButtonNode()
                        {
                            // The three buttons send a text command through the console instead of
                            // changing a value directly; the argument is the preset name Slow,
                            // Normal or Fast.
                            name = "slow",
                            onClick = (bn) =>
                            {
                                // The `$` prefix has no placeholders, so the string is passed
                                // exactly as written.
                                console.Execute($"rollSpeed Slow");
                            }
                        },
                        new ButtonNode()
                        {
                            name = "normal",
                            onClick = (bn) =>
                            {
                                console.Execute($"rollSpeed Normal");
                            }
                        },
                        new ButtonNode()
                        {
                            name = "fast",
                            onClick = (bn) =>
                            {
                                console.Execute($"rollSpeed Fast");
                            }
                        },
                        new InputNode()
                        {
                            name = "Slow",
                            value = speeds[0].ToString(),
                            onEndEdited = (node) =>
                            {
                                // Changes only the stored preset; any roll currently moving is
                                // affected only if the rollSpeed command reads `speeds` when it
                                // runs.
                                speeds[0] = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "speedSlow", node.value });
                            }
                        },
                        new InputNode()
                        {
                            name = "Normal",
                            value = speeds[1].ToString(),
                            onEndEdited = (node) =>
                            {
                                speeds[1] = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "speedNormal", node.value });
                            }
                        },
                        new InputNode()
                        {
                            name = "Fast",
                            value = speeds[2].ToString(),
                            onEndEdited = (node) =>
                            {
                                speeds[2] = float.Parse(node.value);
                                Command.Find("Save", console).Execute(new string[] { name, "speedFast", node.value });
                            }
                        },
                    }
                },
            };
        }
    }
}

/// <summary>
/// Edits two Cutter offset pairs, each typed as two numbers separated by one space, for example
/// "0.2 -0.1".
/// </summary>
[ExecutableCommand]
public class SashimiSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "Sashimi";
            nodes = new Node[]
            {
                new InputNode()
                {
                    // The box shows x and y joined by a single space, matching the split used when
                    // the text is read back.
                    name = "Cut Offset",
                    value = $"{Cutter.offsets.x} {Cutter.offsets.y}",
                    onEndEdited = ChangeSliceOffset
                },
                new InputNode()
                {
                    name = "Cut Cap Offset",
                    value = $"{Cutter.capOffsets.x} {Cutter.capOffsets.y}",
                    onEndEdited = (input) =>
                    {
                        // Splits on single spaces and takes parts 0 and 1. "0.2 -0.1" gives x =
                        // 0.2 and y = -0.1; a single number leaves no part 1 and throws after x
                        // has already changed.
                        Cutter.capOffsets.x = float.Parse(input.value.Split(' ')[0]);
                        Cutter.capOffsets.y = float.Parse(input.value.Split(' ')[1]);
                        // Saves the whole pair text under one key rather than x and y separately.
                        Command.Find("Save", console).Execute(new string[] { name, "CutCapOffset", input.value });
                    }
                },
            };
        }

        /// <summary>
        /// Parses the pair the same way as the cap offset handler: x from part 0, y from part 1.
        /// </summary>
        private void ChangeSliceOffset(InputNodeView node)
        {
            // Two spaces, as in "1  2", make part 1 empty, so the y parse throws while x keeps its
            // new value.
            Cutter.offsets.x = float.Parse(node.value.Split(' ')[0]);
            Cutter.offsets.y = float.Parse(node.value.Split(' ')[1]);
            Command.Find("Save", console).Execute(new string[] { name, "CutOffset", node.value });
        }
    }
}

/// <summary>
/// Edits SoupFood values. Two single numbers are parsed and saved on end edit, and a start/end pair
/// is parsed into psStart and psEnd.
/// </summary>
[ExecutableCommand]
public class SoupSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "Soup";
            nodes = new Node[]
            {
                new InputNode()
                {
                    // Saved under "NoodleSegmentWeight" with the view name "Soup" as the first
                    // argument.
                    name = "NoodleSegmentWeight",
                    value = SoupFood.noodleSegmentWeight.ToString(),
                    onEndEdited = ChangeNoodleSegmentWeight
                },
                new InputNode()
                {
                    name = "WaveStrength",
                    value = SoupFood.waveStrength.ToString(),
                    onEndEdited = ChangeWaveStrength
                },
                new InputNode()
                {
                    name = "PS Size",
                    value = $"{SoupFood.psStart}, {SoupFood.psEnd}",
                    onEndEdited = ChangePSSize
                }
            };
        }

        private void ChangeNoodleSegmentWeight(InputNodeView node)
        {
            SoupFood.noodleSegmentWeight = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "NoodleSegmentWeight", node.value });
        }

        private void ChangeWaveStrength(InputNodeView node)
        {
            SoupFood.waveStrength = float.Parse(node.value);
            Command.Find("Save", console).Execute(new string[] { name, "WaveStrength", node.value });
        }

        /// <summary>
        /// Accepts the pair in the form the box displays it, start and end separated by a comma, a
        /// space or both.
        /// </summary>
        private void ChangePSSize(InputNodeView node)
        {
            // Splitting on both characters turns the displayed "0.1, 0.5" into ["0.1", "", "0.5"],
            // which is why the code reads the first and last entries instead of index 1.
            string[] split = node.value.Split(new char[] { ' ', ',' });
            SoupFood.psStart = float.Parse(split[0]);
            // With a single number such as "2", the first and last entries are the same, so
            // psStart and psEnd both become 2.
            SoupFood.psEnd = float.Parse(split[split.Length - 1]);
        }
    }
}

/// <summary>
/// Lists VersionLoader versions in a dropdown and sets the current version when a different one is
/// chosen.
/// </summary>
[ExecutableCommand]
public class VersionCommand : Command
{
    [NonSerialized]
    private VersionView versionView;

    public override void Execute()
    {
        versionView = new VersionView()
        {
            console = console
        };
    }

    public class VersionView : ViewBuilder
    {
        public VersionView()
        {
            name = "Version";
            nodes = new Node[]
            {
                new DropDownNode()
                {
                    // Leaves out the "default" key, so the dropdown index is one less than the
                    // key's position when "default" comes first among the keys.
                    name = "Versions",
                    values = Array.FindAll(VersionLoader.versions.Keys.ToArray(), x => x != "default"),
                    @default = VersionLoader.currentVersion,
                    onValueChanged = ChangeVersion
                }
            };
        }

        /// <summary>
        /// The dropdown reports a position in the filtered list, not a key, so the handler maps it
        /// back to the full key list.
        /// </summary>
        private void ChangeVersion(DropdownNodeView node, int index)
        {
            // Adding one skips "default", assuming it is the first key. For keys [default, a, b]
            // the dropdown shows [a, b], and index 1 maps to keys[2] = b.
            VersionLoader.currentVersion = VersionLoader.versions.Keys.ToArray()[index + 1];
        }
    }
}

/// <summary>
/// Edits seven integer VibrationInitiator values; each field's save key equals its label.
/// </summary>
[ExecutableCommand]
public class VibrationSettings : Command
{
    [NonSerialized]
    private SettingsView settingsView;

    public override void Execute()
    {
        settingsView = new SettingsView()
        {
            console = console
        };
    }

    public class SettingsView : ViewBuilder
    {
        public SettingsView()
        {
            name = "Vibration";
            nodes = new Node[]
            {
                new InputNode()
                {
                    // The value is shown with int ToString and read back with int.Parse, so
                    // fractional text throws.
                    name = "light",
                    value = VibrationInitiator.light.ToString(),
                    onEndEdited = (node) =>
                    {
                        // A failed parse throws before the save, leaving both the static and the
                        // saved entry unchanged.
                        VibrationInitiator.light = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "light", node.value });
                    }
                },
                new InputNode()
                {
                    name = "medium",
                    value = VibrationInitiator.medium.ToString(),
                    onEndEdited = (node) =>
                    {
                        VibrationInitiator.medium = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "medium", node.value });
                    }
                },
                new InputNode()
                {
                    name = "heavy",
                    value = VibrationInitiator.heavy.ToString(),
                    onEndEdited = (node) =>
                    {
                        VibrationInitiator.heavy = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "heavy", node.value });
                    }
                },
                new InputNode()
                {
                    name = "success",
                    value = VibrationInitiator.success.ToString(),
                    onEndEdited = (node) =>
                    {
                        VibrationInitiator.success = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "success", node.value });
                    }
                },
                new InputNode()
                {
                    name = "warning",
                    value = VibrationInitiator.warning.ToString(),
                    onEndEdited = (node) =>
                    {
                        VibrationInitiator.warning = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "warning", node.value });
                    }
                },
                new InputNode()
                {
                    name = "failure",
                    value = VibrationInitiator.failure.ToString(),
                    onEndEdited = (node) =>
                    {
                        VibrationInitiator.failure = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "failure", node.value });
                    }
                },
                new InputNode()
                {
                    name = "selection",
                    value = VibrationInitiator.selection.ToString(),
                    onEndEdited = (node) =>
                    {
                        // Same parse-then-save order as the other vibration fields, with
                        // "selection" as the key.
                        VibrationInitiator.selection = int.Parse(node.value);
                        Command.Find("Save", console).Execute(new string[] { name, "selection", node.value });
                    }
                },
            };
        }
    }
}
