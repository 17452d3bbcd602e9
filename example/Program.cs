// Does the host's part: loads the plugin as the plugin loader does, then builds the survivor catalog as the game does.
using System;
using System.Linq;
using RoR2;
using UnityEngine;

new GameObject("MaleHuntress").AddComponent<MaleHuntress.MaleHuntress>();
SurvivorCatalog.Init();

GameObject body = SurvivorCatalog.GetSurvivorDef(SurvivorIndex.Huntress).bodyPrefab;
Renderer[] renderers = body.GetComponentsInChildren<Renderer>(true);
foreach (SkinDef skin in BodyCatalog.GetBodySkins(BodyCatalog.FindBodyIndex(body)))
{
    Console.WriteLine($"{skin.name} \"{Language.GetString(skin.nameToken)}\" icon:{skin.icon?.name} base:{skin.baseSkins.FirstOrDefault()?.name} "
        + $"unlockable:{skin.unlockableName}" + string.Concat(skin.meshReplacements.Select(r => $" renderer {Array.IndexOf(renderers, r.renderer)}:{r.mesh.name}")));
}
