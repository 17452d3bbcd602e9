// Plain stand-in for the game, with its generated hook on SurvivorCatalog.Init.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public enum SurvivorIndex { Huntress }

    public class SurvivorDef
    {
        public GameObject bodyPrefab;
    }

    public static class SurvivorCatalog
    {
        private static SurvivorDef huntress;

        /// <summary>
        /// The index is ignored and Huntress always comes back, where the game looks the index up
        /// among its survivors.
        /// </summary>
        public static SurvivorDef GetSurvivorDef(SurvivorIndex survivorIndex) => huntress;

        public static void Init() => On.RoR2.SurvivorCatalog.Invoke(() =>
        {
            huntress = new SurvivorDef { bodyPrefab = new GameObject("HuntressBody") };
            for (int i = 0; i < 11; i++)
            {
                huntress.bodyPrefab.AddComponent<Renderer>();
            }
            BodyCatalog.Init(huntress.bodyPrefab, huntress.bodyPrefab.AddComponent<ModelSkinController>().skins = new[]
            {
                new SkinDef { name = "skinHuntressDefault", nameToken = "HUNTRESS_DEFAULT_SKIN" },
                new SkinDef { name = "skinHuntressArctic", nameToken = "HUNTRESS_ARCTIC_SKIN", unlockableName = "Skins.Huntress.Alt1" }
            });
        });
    }

    public static class BodyCatalog
    {
        private static GameObject[] bodyPrefabs;
        private static SkinDef[][] skins;

        /// <summary>
        /// Only one body and its skins are held, unlike the game's catalog of every body prefab.
        /// </summary>
        internal static void Init(GameObject bodyPrefab, SkinDef[] bodySkins)
        {
            bodyPrefabs = new[] { bodyPrefab };
            skins = new[] { bodySkins };
        }

        public static int FindBodyIndex(GameObject bodyPrefab) => Array.IndexOf(bodyPrefabs, bodyPrefab);

        public static SkinDef[] GetBodySkins(int bodyIndex) => skins[bodyIndex];
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    /// <summary>
    /// In the game SkinDef is a ScriptableObject, and here it is a plain Object built with new.
    /// </summary>
    public class SkinDef : UnityEngine.Object
    {
        public Sprite icon;
        public string nameToken;
        public GameObject rootObject;
        public SkinDef[] baseSkins = new SkinDef[0];
        public string unlockableName;
        public GameObjectActivation[] gameObjectActivations;
        public CharacterModel.RendererInfo[] rendererInfos;
        public MeshReplacement[] meshReplacements = new MeshReplacement[0];
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;

        public struct GameObjectActivation { }
        public struct ProjectileGhostReplacement { }
        public struct MinionSkinReplacement { }

        public struct MeshReplacement
        {
            public Mesh mesh;
            public Renderer renderer;
        }
    }

    public class CharacterModel
    {
        public struct RendererInfo { }
    }

    public static class Language
    {
        internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string token) => strings.TryGetValue(token, out var text) ? text : token;
    }
}

namespace On.RoR2
{
    public static class SurvivorCatalog
    {
        public delegate void orig_Init();
        public delegate void hook_Init(orig_Init orig);

        public static event hook_Init Init;

        // Each hook is handed the call it wraps as orig.
        internal static void Invoke(orig_Init init)
        {
            (Init?.GetInvocationList() ?? new Delegate[0]).Aggregate(init, (inner, hook) => () => ((hook_Init)hook)(inner))();
        }
    }
}
