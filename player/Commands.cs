// The typed commands of the player: time, input, clicks, and what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        public const string Help = "commands: wait SECONDS, frames N, hold, release, key KEYCODE, click NAME, pause, resume, state, show NAME, gui, quit";

        /// <summary>
        /// Runs one command line; false once the player should quit.
        /// </summary>
        public static bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0].ToLowerInvariant())
            {
                case "wait":
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    Print("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case "frames":
                    for (int i = int.Parse(argument); i > 0; i--) Engine.Frame(Engine.FrameLength);
                    Print("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case "hold":
                case "release":
                    Input.SetMouseButton(0, words[0] == "hold");
                    Engine.Frame(Engine.FrameLength);
                    Print(words[0] == "hold" ? "holding" : "released");
                    break;
                case "key":
                    Input.TapKey((KeyCode)Enum.Parse(typeof(KeyCode), argument, true));
                    Engine.Frame(Engine.FrameLength);
                    Engine.Frame(Engine.FrameLength);
                    Print("key " + argument);
                    break;
                case "click":
                    Print(Click(argument));
                    break;
                case "pause":
                case "resume":
                    Engine.Pause(words[0] == "pause");
                    Print(words[0] == "pause" ? "paused" : "resumed");
                    break;
                case "state":
                    Print(State());
                    break;
                case "show":
                    Print(Show(argument));
                    break;
                case "gui":
                    Print(GUILayout.LastFrame.Count == 0 ? "nothing drawn" : string.Join("\n", GUILayout.LastFrame));
                    break;
                case "quit":
                    return false;
                default:
                    Print(Help);
                    break;
            }
            return true;
        }

        private static void Print(string text) { Engine.Output.WriteLine(text); }

        /// <summary>
        /// An active object by name; NAME#N is the Nth of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            int index = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
            else index = 1;
            return Engine.AllGameObjects().Where(o => o.name == name && o.activeInHierarchy).Skip(index - 1).FirstOrDefault();
        }

        /// <summary>
        /// A pointer click: the object's click handlers, then its button, unless a disabled
        /// raycaster above it blocks clicks. A name that no object has may be an immediate-mode
        /// button, pressed in the next frame.
        /// </summary>
        public static string Click(string name)
        {
            GameObject target = Find(name);
            if (target == null)
            {
                if (!GUILayout.LastFrame.Any(l => l.Trim() == "Button: " + name)) return "no active object named " + name;
                GUILayout.Click(name);
                Engine.Frame(Engine.FrameLength);
                return "clicked GUI button " + name;
            }
            GraphicRaycaster raycaster = target.GetComponentInParent<GraphicRaycaster>();
            if (raycaster != null && !raycaster.enabled) return "click blocked: " + name;
            PointerEventData data = new PointerEventData { pointerPress = target };
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
            Button button = target.GetComponent<Button>();
            if (button != null && button.interactable) button.onClick.Invoke();
            return "clicked " + name;
        }

        public static string State()
        {
            StringBuilder text = new StringBuilder();
            string menu = Scenes.Menus.FirstOrDefault(m => GameObject.Find(m) != null);
            text.Append("menu: ").Append(menu ?? "none");
            if (Engine.CurrentScene != "Main") return text.Append(", scene: ").Append(Engine.CurrentScene).ToString();
            text.Append(", playing: ").Append(Game.Gameplay.IsPlaying)
                .Append(", score: ").Append(Game.Score.Current)
                .Append(", best: ").Append(Game.Score.Best)
                .Append(", money: ").Append(Game.Money.Current)
                .Append(", distance: ").Append(Game.Hero.Runner.CurrentDistance.ToString("0", CultureInfo.InvariantCulture))
                .Append(", theme: ").Append(Game.Decoration.CurrentDecorator.Type)
                .Append(", bird: ").Append(Game.CharacterShop.CurrentCharacter.name)
                .Append(", sound: ").Append(Game.Sound.IsOn ? "on" : "off")
                .Append(", ads off: ").Append(HeyzapManager.IsAdsDisabled);
            TimeSpan gift = AwardButton.NextTime - DateTime.Now;
            text.Append(", gift in: ").Append(gift < TimeSpan.Zero ? "due" : gift.ToString(@"hh\:mm\:ss"));
            text.Append("\nspeeds: bird ").Append(Game.Difficulty.BirdHorizontalSpeed.ToString("0.###", CultureInfo.InvariantCulture))
                .Append(", bird vertical ").Append(Game.Difficulty.BirdVerticalSpeed.ToString("0.###", CultureInfo.InvariantCulture))
                .Append(", obstacles ").Append(Game.Difficulty.ObstacleSpeed.ToString("0.###", CultureInfo.InvariantCulture))
                .Append(", camera ").Append(Game.Difficulty.CameraSpeed.ToString("0.###", CultureInfo.InvariantCulture))
                .Append(", hero speed ").Append(Game.Hero.Runner.CurrentSpeed.ToString("0", CultureInfo.InvariantCulture))
                .Append(", gap ").Append(Game.Field.CameraHolder.CurrentGap.ToString("0", CultureInfo.InvariantCulture));
            return text.ToString();
        }

        public static string Show(string name)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                GameObject inactive = Engine.AllGameObjects().FirstOrDefault(o => o.name == name);
                return inactive == null ? "no object named " + name : name + ": inactive";
            }
            Transform t = go.transform;
            StringBuilder text = new StringBuilder(name);
            text.Append(": active, position ").Append(t.position).Append(", rotation ").Append(t.eulerAngles)
                .Append(", scale ").Append(t.localScale);
            RectTransform rect = t as RectTransform;
            if (rect != null) text.Append(", anchored ").Append(rect.anchoredPosition);
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null) text.Append(", colour ").Append(sprite.color).Append(", sprite ").Append(sprite.sprite == null ? "none" : sprite.sprite.name);
            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic != null) text.Append(", colour ").Append(graphic.color);
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) text.Append(", sprite ").Append(image.sprite.name).Append(", material ").Append(image.material.name);
            Text label = go.GetComponent<Text>();
            if (label != null) text.Append(", text \"").Append(label.text).Append("\" ").Append(label.fontStyle);
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (group != null) text.Append(", alpha ").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture));
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (particles != null) text.Append(", particles ").Append(particles.particleCount);
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null) text.Append(", clip ").Append(audio.clip == null ? "none" : audio.clip.name).Append(", volume ").Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture));
            List<string> children = new List<string>();
            foreach (Transform child in t) if (child.gameObject.activeSelf) children.Add(child.name);
            if (children.Count > 0) text.Append(", children: ").Append(string.Join(" ", children));
            return text.ToString();
        }
    }
}
