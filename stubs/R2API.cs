// Small working replacement for the R2API modding API: the members that the plugin calls.
using System;
using System.Reflection;
using RoR2;
using UnityEngine;

namespace R2API
{
    public class R2APISubmoduleDependency : Attribute
    {
        /// <summary>
        /// The names are dropped here, while R2API uses them to load only the listed submodules.
        /// </summary>
        public R2APISubmoduleDependency(params string[] submoduleNames) { }
    }

    /// <summary>
    /// Empty here, where in R2API these classes hold the prefab and survivor helpers.
    /// </summary>
    public static class PrefabAPI { }
    public static class SurvivorAPI { }

    public class AssetBundleResourcesProvider
    {
        internal readonly Resources.hook_Load load;

        // A "prefix:path" load with this provider's prefix goes to its bundle, any other on to orig.
        public AssetBundleResourcesProvider(string modPrefix, AssetBundle assetBundle)
        {
            load = (orig, path, type) => path.StartsWith(modPrefix + ":")
                ? assetBundle.LoadAsset(path.Substring(modPrefix.Length + 1), type)
                : orig(path, type);
        }
    }

    public static class ResourcesAPI
    {
        public static void AddProvider(AssetBundleResourcesProvider provider) => Resources.LoadHook += provider.load;
    }

    public static class LoadoutAPI
    {
        public class SkinDefInfo
        {
            public SkinDef[] BaseSkins;
            public Sprite Icon;
            public string NameToken;
            public string UnlockableName;
            public GameObject RootObject;
            public CharacterModel.RendererInfo[] RendererInfos;
            public SkinDef.MeshReplacement[] MeshReplacements;
            public SkinDef.GameObjectActivation[] GameObjectActivations;
            public SkinDef.ProjectileGhostReplacement[] ProjectileGhostReplacements;
            public SkinDef.MinionSkinReplacement[] MinionSkinReplacements;
            public string Name;
        }

        // Each value goes to the SkinDef field of the same name, in camelCase.
        public static SkinDef CreateNewSkinDef(SkinDefInfo skin)
        {
            var skinDef = new SkinDef();
            foreach (var field in typeof(SkinDefInfo).GetFields())
            {
                typeof(SkinDef).GetField(char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1)).SetValue(skinDef, field.GetValue(skin));
            }
            return skinDef;
        }
    }

    public static class LanguageAPI
    {
        public static void Add(string token, string text) => Language.strings[token] = text;
    }
}

namespace R2API.Utils
{
    public enum CompatibilityLevel { NoNeedForSync }
    public enum VersionStrictness { DifferentModVersionsAreOk }

    public class NetworkCompatibility : Attribute
    {
        public NetworkCompatibility(CompatibilityLevel compatibility, VersionStrictness versionStrictness) { }
    }

    public static class Reflection
    {
        private const BindingFlags StaticField = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T GetFieldValue<T>(Type staticType, string fieldName) => (T)staticType.GetField(fieldName, StaticField).GetValue(null);

        public static void SetFieldValue<T>(Type staticType, string fieldName, T value) => staticType.GetField(fieldName, StaticField).SetValue(null, value);
    }
}
