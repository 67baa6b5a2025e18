// The player that hosts a scene in place of the Unity engine's loop (not Unity API), written for this project's host and tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class Player
    {
        public static string dataFolder = "save";
        public static string deviceModel = "Android Phone";
        public static bool hasQuit;

        internal static bool building;
        internal static List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();

        public class Item { public string name; public Vector2 position; public string text; public float alpha; public GameObject gameObject; }

        // Fresh statics for the given assemblies, fresh engine state, then the scene is built and woken.
        public static void Load(Action buildScene, params Assembly[] resetStatics)
        {
            foreach (var type in resetStatics.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                RunInitializer(type);
            }
            foreach (var g in GameObject.scene) g.destroyed = true;
            GameObject.scene.Clear();
            Time.time = Time.timeSinceLevelLoad = 0;
            Time.frameCount = 0;
            Input.Reset();
            GUI.drawing.Clear();
            GUI.drawn.Clear();
            AudioListener.volume = 1;
            AudioListener.pause = false;
            Application.targetFrameRate = -1;
            Physics.Reset();
            pendingDestroy.Clear();
            hasQuit = false;
            PlayerPrefs.Load();
            building = true;
            try { buildScene(); } finally { building = false; }
            foreach (var g in GameObject.scene.ToList()) if (g.live) foreach (var mb in Scripts(g)) Wake(mb);
            StartAll();
        }

        // TypeInitializer.Invoke does nothing once a type is initialized, so the initializer is called from a dynamic method.
        static void RunInitializer(Type type)
        {
            if (type.TypeInitializer == null) return;
            var m = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
            var il = m.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            m.Invoke(null, null);
        }

        public static void Prefab(GameObject asset) => asset.prefab = true;

        static List<MonoBehaviour> Scripts(GameObject g) => g.comps.OfType<MonoBehaviour>().ToList();

        internal static void Wake(MonoBehaviour mb)
        {
            if (building || mb.awoken) return;
            mb.awoken = true;
            mb.Send("Awake");
        }

        // Awake for the scripts not yet woken in an active tree of the scene (Instantiate, SetActive, AddComponent).
        internal static void WakeTree(GameObject g)
        {
            if (building || !g.live) return;
            foreach (var mb in Scripts(g)) Wake(mb);
            foreach (var child in g.transform.children.ToList()) WakeTree(child.gameObject);
        }

        static void StartAll()
        {
            foreach (var g in GameObject.scene.ToList())
                foreach (var mb in Scripts(g))
                    if (!mb.destroyed && mb.awoken && !mb.started && mb.enabled && g.live) { mb.started = true; mb.Send("Start"); }
        }

        // One frame of Time.deltaTime.
        public static void Frame(Vector2? touch = null)
        {
            Time.frameCount++;
            Time.time += Time.step;
            Time.timeSinceLevelLoad += Time.step;
            Input.Apply(touch);
            foreach (var d in pendingDestroy.Where(d => d.time <= Time.time).ToList()) { pendingDestroy.Remove(d); Object.Destroy(d.obj); }
            // Physics advances once per frame by the frame's step, whereas Unity steps it on a
            // fixed timestep; neither FixedUpdate nor LateUpdate is sent to scripts here.
            Physics.Step(Time.step);
            StartAll();
            var objects = GameObject.scene.ToList();
            foreach (var g in objects)
                foreach (var mb in Scripts(g))
                    if (!mb.destroyed && mb.started && mb.enabled && g.live) mb.Send("Update");
            GUI.drawing = new List<(string, Rect, string)>();
            foreach (var g in objects)
                foreach (var mb in Scripts(g))
                    if (!mb.destroyed && mb.started && mb.enabled && g.live) mb.Send("OnGUI");
            GUI.drawn = GUI.drawing;
            Input.EndFrame();
        }

        public static void Wait(float seconds)
        {
            for (float end = Time.time + seconds - Time.step / 2; Time.time < end && !hasQuit;) Frame();
        }

        public static void Tap(float x, float y)
        {
            Frame(new Vector2(x, y));
            Frame(null);
        }

        // Active objects in front of the main camera with a visible renderer (a text only with text), and the GUI
        // controls of the last OnGUI pass; top to bottom, then left to right.
        public static List<Item> Listing()
        {
            var items = new List<Item>();
            Camera cam = Camera.main;
            if (cam != null)
                foreach (var g in GameObject.scene.Where(g => g.live))
                {
                    Renderer r = g.renderer;
                    TextMesh tm = g.GetComponent<TextMesh>();
                    // A renderer draws its MeshFilter's mesh or its TextMesh's text; faded ones are listed with their alpha.
                    if (r == null || !r.enabled || (tm == null ? g.GetComponent<MeshFilter>() == null : string.IsNullOrEmpty(tm.text))) continue;
                    Vector3 s = cam.WorldToScreenPoint(g.transform.position);
                    if (s.z <= cam.nearClipPlane || s.x < 0 || s.x > Screen.width || s.y < 0 || s.y > Screen.height) continue;
                    items.Add(new Item { name = g.name, position = new Vector2(s.x, s.y), text = tm?.text ?? "", alpha = r.sharedMaterial?.color.a ?? 1, gameObject = g });
                }
            foreach (var (kind, rect, text) in GUI.drawn)
                items.Add(new Item { name = kind, position = new Vector2(rect.center.x, Screen.height - rect.center.y), text = text, alpha = 1 });
            return items.OrderBy(i => -Math.Round(i.position.y)).ThenBy(i => Math.Round(i.position.x)).ToList();
        }

        public static string ListingText() => string.Concat(Listing().Select(i =>
            $"{i.name} ({(int)Math.Round(i.position.x)}, {(int)Math.Round(i.position.y)}) \"{i.text}\"{(i.alpha < 1 ? " alpha " + Math.Max(0, i.alpha).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : "")}\n"));

        public static void Quit()
        {
            foreach (var g in GameObject.scene.ToList())
                foreach (var mb in Scripts(g))
                    if (!mb.destroyed) mb.Send("OnApplicationQuit");
            hasQuit = true;
        }
    }
}
