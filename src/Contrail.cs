/*
 * Loads a contrail prefab from an asset bundle in the mod folder and attaches a copy to every
 * engine that wakes after loading finishes. ModLoaded applies the Harmony patches, sets the static
 * instance and starts the coroutine that loads the prefab asynchronously. The Awake postfix reads
 * both through Contrails.instance and skips engines that wake before the prefab is ready. Each
 * spawned object gets a Contrail component bound to its engine and is detached when the parent
 * Health reports death.
 */
using System.Collections;
using System.Collections.Generic;
using HarmonyLib;
using UnityEngine;

public class Contrails : VTOLMOD
{
    public static Contrails instance;

    public TimeOfDay timeOfDay = TimeOfDay.Morning;
    public enum TimeOfDay
    {
        Morning = 0,
        Day = 1,
        Night = 2,
    }

    public GameObject contrailPrefab;

    public override void ModLoaded()
    {
        var harmony = new Harmony("vtolmodder.contrails");
        harmony.PatchAll(System.Reflection.Assembly.GetExecutingAssembly());

        // The postfix returns early while instance is null, so engines waking before this point
        // get no contrail.
        instance = this;

        base.ModLoaded();
        StartCoroutine(LoadAssetBundle());
    }

    IEnumerator LoadAssetBundle()
    {
        Debug.Log("Checking " + ModFolder + "/contrail.owo");
        if(!System.IO.File.Exists(ModFolder + "/contrail.owo"))
        {
            Debug.Log("Asset bundle does not exist");
            yield break;
        }

        // Each load is awaited by yielding its request, so contrailPrefab stays null until both
        // the bundle and the asset have loaded.
        var assetLoadRequest = AssetBundle.LoadFromFileAsync(ModFolder + "/contrail.owo");
        yield return assetLoadRequest;

        var contrailRequest = assetLoadRequest.assetBundle.LoadAssetAsync("Contrail", typeof(GameObject));
        yield return contrailRequest;

        // A missing asset leaves contrailPrefab null, and no engine gets a contrail.
        if(contrailRequest.asset == null) { Debug.Log("Couldnt find contrail prefab"); yield break; }
        contrailPrefab = (contrailRequest.asset as GameObject);

        Debug.Log("Contrail prefabs loaded!");
    }
}

[HarmonyPatch(typeof(ModuleEngine), "Awake")]
class Patch_ModuleEngine_Awake
{
    [HarmonyPostfix()]
    static void Postfix(ModuleEngine __instance)
    {
        if (Contrails.instance == null || Contrails.instance.contrailPrefab == null)
            return;

        // Parenting to thrustTransform with a zeroed local pose puts the particles at that
        // transform and makes them follow it.
        var contrailObj = GameObject.Instantiate(Contrails.instance.contrailPrefab, __instance.thrustTransform);
        contrailObj.transform.localPosition = Vector3.zero;
        contrailObj.transform.localRotation = Quaternion.identity;

        var contrail = contrailObj.AddComponent<Contrail>();
        contrail.engine = __instance;

        if(__instance.GetComponentInParent<Health>() != null)
        {
            // On death the contrail is unparented, so its trail remains after the aircraft is
            // destroyed.
            __instance.GetComponentInParent<Health>().OnDeath.AddListener(contrail.Detach);
        }
        
    }
}
