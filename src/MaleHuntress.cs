/*
 * Registers an asset bundle embedded in the assembly as a resource provider when the plugin
 * starts, then hooks survivor catalog initialization so two extra Huntress skins are added after
 * the original initializer runs. Each skin method reads the Huntress body prefab, builds a skin
 * that swaps one renderer's mesh for a mesh from the bundle on top of an existing base skin, and
 * appends it to the model's skin controller. The grown skin array is then written into
 * BodyCatalog's private skins table through reflection. Both methods grow the same controller
 * array, so the second call sees the slot the first one added.
 */
using R2API;
using R2API.Utils;
using RoR2;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using BepInEx;

namespace MaleHuntress
{
    [NetworkCompatibility(CompatibilityLevel.NoNeedForSync, VersionStrictness.DifferentModVersionsAreOk)]
    [R2APISubmoduleDependency(nameof(PrefabAPI), nameof(LoadoutAPI), nameof(SurvivorAPI), nameof(ResourcesAPI), nameof(LanguageAPI))]
    [BepInPlugin("com.Torlaza.MaleHuntress", "Male Huntress Skin", "0.0.1")]
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    public class MaleHuntress : BaseUnityPlugin
    {
        private string AssetDirectory = "MaleHuntress:Assets/Resources/HuntressCustom/M1/";

        private void Awake()
        {
            // The name must match the embedded resource exactly; GetManifestResourceStream returns
            // null when no such resource exists.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MaleHuntress.malehuntressmesh"))
            {
                var assetBundle = AssetBundle.LoadFromStream(stream);
                // Resources.Load paths that start with "@MaleHuntress" are looked up in this
                // bundle, which the icon and mesh loads below rely on.
                ResourcesAPI.AddProvider(new AssetBundleResourcesProvider("@MaleHuntress", assetBundle));
            }

            // orig runs first so the survivor catalog is filled before GetSurvivorDef is called;
            // the call order decides which new slot each skin gets.
            On.RoR2.SurvivorCatalog.Init += (orig) => {
                orig();
                AddMaleHuntressSkin();
                AddMaleHuntressMonsoonSkin();
            };

            // These keys match the NameToken values set in the two skin methods.
            LanguageAPI.Add("HUNTRESSMALE_SKIN", "Default (male)");
            LanguageAPI.Add("HUNTRESSMALEMONSOON_SKIN", "Arctic (male)");
        }

        private void AddMaleHuntressSkin()
        {
            SurvivorDef huntress = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress); //Get survivordef

            GameObject bodyPrefab = huntress.bodyPrefab; //Get prefab from the survivor def
            Renderer[] componentsInChildren = bodyPrefab.GetComponentsInChildren<Renderer>(true); //Finding all renderers to replace meshes

            // Takes the first ModelSkinController under the prefab; if there is none, the next
            // line throws.
            ModelSkinController skinController = bodyPrefab.GetComponentInChildren<ModelSkinController>(); 
            GameObject model = skinController.gameObject; //Get the game object of the model

            var huntressSkin = new LoadoutAPI.SkinDefInfo //Create new skin
            {
                Icon = Resources.Load<Sprite>("@MaleHuntress:Assets/Resources/HuntressCustom/Swatches/texSkinSwatches_2.asset"),
                Name = "malehuntress1",
                NameToken = "HUNTRESSMALE_SKIN",
                RootObject = model,
                BaseSkins = new SkinDef[]
                {
                    skinController.skins[0]
                },
                UnlockableName = "",
                GameObjectActivations = new SkinDef.GameObjectActivation[0],
                RendererInfos = new CharacterModel.RendererInfo[0],
                MeshReplacements = new SkinDef.MeshReplacement[]
                {
                    new SkinDef.MeshReplacement
                        {
                            // The renderer at index 10 depends on the order
                            // GetComponentsInChildren returns for this hierarchy with inactive
                            // children included; a shorter array throws here.
                            mesh = Resources.Load<Mesh>("@" + AssetDirectory + "MaleHuntressMesh.mesh"),                            
                            renderer = componentsInChildren[10],
                        }
                },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[0],
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[0],
            };

            Array.Resize(ref skinController.skins, skinController.skins.Length + 1); //Adding space for skin
            skinController.skins[skinController.skins.Length - 1] = LoadoutAPI.CreateNewSkinDef(huntressSkin); //Create and add new skin
            
            //Set body prefab skins to custom model skin controller
            SkinDef[][] bodyPrefabSkins = Reflection.GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");            
            // Array.Resize puts a new array into the controller's field, so without this line the
            // catalog entry for the Huntress body would still hold the old, shorter array.
            bodyPrefabSkins[BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            Reflection.SetFieldValue(typeof(BodyCatalog), "skins", bodyPrefabSkins);
        }

        private void AddMaleHuntressMonsoonSkin()
        {
            // Repeats the steps of AddMaleHuntressSkin. Because that method has already grown the
            // array, a controller that started with 2 skins holds malehuntress1 at index 2, and
            // this skin lands at index 3.
            SurvivorDef huntress = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress);

            GameObject bodyPrefab = huntress.bodyPrefab;
            Renderer[] componentsInChildren = bodyPrefab.GetComponentsInChildren<Renderer>(true);
            
            ModelSkinController skinController = bodyPrefab.GetComponentInChildren<ModelSkinController>();
            GameObject model = skinController.gameObject;

            // The base skin is the controller's second original skin, so at least two skins must
            // exist before this runs.
            var huntressSkin = new LoadoutAPI.SkinDefInfo
            {
                Icon = Resources.Load<Sprite>("@MaleHuntress:Assets/Resources/HuntressCustom/Swatches/texSkinSwatches_10.asset"),
                Name = "malehuntress2",
                NameToken = "HUNTRESSMALEMONSOON_SKIN",
                RootObject = model,
                BaseSkins = new SkinDef[]
                {
                    skinController.skins[1]
                },
                UnlockableName = "Skins.Huntress.Alt1",
                GameObjectActivations = new SkinDef.GameObjectActivation[0],
                RendererInfos = new CharacterModel.RendererInfo[0],
                MeshReplacements = new SkinDef.MeshReplacement[]
                {
                    new SkinDef.MeshReplacement
                        {
                            // Uses the same mesh and the same renderer index as the first skin.
                            // Only the icon, name, base skin and unlockable name differ.
                            mesh = Resources.Load<Mesh>("@" + AssetDirectory + "MaleHuntressMesh.mesh"),                            
                            renderer = componentsInChildren[10],
                        }
                },
                ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[0],
                MinionSkinReplacements = new SkinDef.MinionSkinReplacement[0]
            };            

            Array.Resize(ref skinController.skins, skinController.skins.Length + 1);
            skinController.skins[skinController.skins.Length - 1] = LoadoutAPI.CreateNewSkinDef(huntressSkin);


            SkinDef[][] bodyPrefabSkins = Reflection.GetFieldValue<SkinDef[][]>(typeof(BodyCatalog), "skins");            
            // The catalog entry is replaced again because this second resize has created another
            // new array.
            bodyPrefabSkins[BodyCatalog.FindBodyIndex(bodyPrefab)] = skinController.skins;
            Reflection.SetFieldValue(typeof(BodyCatalog), "skins", bodyPrefabSkins);
        }
    }
}
