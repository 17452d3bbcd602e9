/*
 * Checks, after the plugin is added and the survivor catalog built once, that the plugin's bundle
 * loads through Resources.Load and that two skins follow Huntress's own two, each based on one of
 * them.
 */
using RoR2;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MaleHuntressTests
    {
        // The host's part, once for the class.
        static MaleHuntressTests()
        {
            new GameObject("MaleHuntress").AddComponent<MaleHuntress.MaleHuntress>();
            SurvivorCatalog.Init();
        }

        [Fact]
        public void AwakeRegistersTheBundle()
        {
            // This resolves only if Awake registered a provider for this prefix, and the stub
            // takes the name from the file name without its extension.
            Assert.Equal("MaleHuntressMesh", Resources.Load<Mesh>("@MaleHuntress:Assets/Resources/HuntressCustom/M1/MaleHuntressMesh.mesh").name);
        }

        [Theory]
        [InlineData(2, "malehuntress1", "Default (male)", 0, "texSkinSwatches_2", "")]
        [InlineData(3, "malehuntress2", "Arctic (male)", 1, "texSkinSwatches_10", "Skins.Huntress.Alt1")]
        public void CatalogInitAddsTheSkinToHuntress(int index, string name, string text, int baseIndex, string icon, string unlockable)
        {
            GameObject body = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress).bodyPrefab;
            SkinDef[] skins = BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(body));
            SkinDef skin = skins[index];
            Assert.Equal(name, skin.name);
            Assert.Equal(text, Language.GetString(skin.nameToken));
            // Index 2 must be based on the default skin at 0, and index 3 on Arctic at 1.
            Assert.Same(skins[baseIndex], Assert.Single(skin.baseSkins));
            Assert.Equal(icon, skin.icon.name);
            Assert.Equal(unlockable, skin.unlockableName);
            SkinDef.MeshReplacement replacement = Assert.Single(skin.meshReplacements);
            // Renderer 10 is the last of the eleven that the catalog puts on the body.
            Assert.Same(body.GetComponentsInChildren<Renderer>(true)[10], replacement.renderer);
            Assert.Equal("MaleHuntressMesh", replacement.mesh.name);
        }
    }
}
