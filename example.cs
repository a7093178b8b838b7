#:project src/Contrails.csproj
#:property PublishAot=false
// Plays the game's part: loads the mod, flies a jet at each height, then shoots it down.
using UnityEngine;

var mod = new GameObject().AddComponent<Contrails>();
mod.ModFolder = args[0];
mod.ModLoaded();

var jet = new GameObject();
var health = jet.AddComponent<Health>();
jet.AddComponent<Rigidbody>().velocity.z = 100;
var engineObject = new GameObject();
engineObject.transform.parent = jet.transform;
// The parent is set first, since Awake runs inside AddComponent and looks up the jet's Rigidbody
// then.
var engine = engineObject.AddComponent<ModuleEngine>();
engine.finalThrust = 1;

// Empty while no particle system sits under the engine.
string ContrailPlaying() => $"contrail {engine.GetComponentInChildren<ParticleSystem>()?.isPlaying}";

foreach (var height in args.Skip(1))
{
    jet.transform.localPosition.y = float.Parse(height);
    GameObject.Step();
    Console.WriteLine($"{height} m: {ContrailPlaying()}");
}
health.OnDeath.Invoke();
Console.WriteLine($"shot down: {ContrailPlaying()}");
