/*
 * Builds the season and weather content: a prefab for each season and weather pair, ambient-sound
 * prefabs for each building and season, and the inside scene's weather, ground, fog, sound and
 * window objects. WeathersOf chooses the weather list, Weather builds one weather object, and
 * SeasonPrefabs loops over both and registers the results in Engine.Prefabs under path keys.
 */
using UnityEngine;

namespace Host
{
	public static partial class Levels
	{
		static readonly string[] Seasons = { "Spring", "Summer", "Fall", "Winter" };

		static string[] WeathersOf(string season)
		{
			// Winter gets four weathers and the other seasons five each, giving 3 × 5 + 4 = 19
			// weather prefabs.
			return season == "Winter" ? new[] { "Sunny", "Fog", "Snow", "Blizzard" } : new[] { "Sunny", "Fog", "Storm", "Rainbow", "Rain" };
		}

		/// <summary>A weather: its sound loop, and thunder in a storm.</summary>
		static GameObject Weather(string name)
		{
			GameObject go = Obj(name);
			go.AddComponent<weather>().go_particleFX = new GameObject[0];
			AudioSource loop = Audio(Obj(name + "Loop", go), name + "Loop");
			loop.gameObject.AddComponent<sound>().ac_clips = new[] { loop.clip };
			// Only Storm and Blizzard get a thunder source. It uses f_frequency 20, against 10 for
			// the building ambience.
			if (name == "Storm" || name == "Blizzard")
			{
				sound thunder = Audio(Obj("Thunder", go), "Thunder").gameObject.AddComponent<sound>();
				thunder.f_frequency = 20f;
				// These clips are new, empty AudioClip objects that carry only their names.
				thunder.ac_clips = new[] { new AudioClip { name = "Thunder1" }, new AudioClip { name = "Thunder2" } };
			}
			return go;
		}

		/// <summary>The prefabs of the seasons that the buildings load: Weather/season/weather, and InsideSound/building/season/sound.</summary>
		static void SeasonPrefabs()
		{
			foreach (string season in Seasons)
				foreach (string name in WeathersOf(season))
					Engine.Prefabs["Weather/" + season + "/" + name] = Engine.MakeAsset(Weather(name));
			// Each pair holds the season key first and the sound name second. Spring and summer
			// share one SpringSummer entry, so five buildings make fifteen prefabs.
			string[][] sounds = { new[] { "SpringSummer", "Birds" }, new[] { "Fall", "Wind" }, new[] { "Winter", "WinterWind" } };
			foreach (string building in new[] { "Stable", "Gate", "Corral", "Granary", "Blacksmith" })
				foreach (string[] s in sounds)
				{
					GameObject prefab = Engine.MakeAsset(Obj(s[1]));
					sound ambience = Audio(prefab, s[1]).gameObject.AddComponent<sound>();
					ambience.f_frequency = 10f;
					ambience.ac_clips = new[] { new AudioClip { name = s[1] + "1" }, new AudioClip { name = s[1] + "2" } };
					Engine.Prefabs["InsideSound/" + building + "/" + s[0] + "/" + s[1]] = prefab;
				}
		}

		/// <summary>What shows the season and the weather inside a building: the weather outside, the ground and its grass, the fog, the sounds, the window.</summary>
		static void InsideSeasons()
		{
			Obj("Weather").AddComponent<weatherControl>();
			GameObject grassObj = Obj("Grass");
			grassObj.AddComponent<Renderer>();
			grassObj.AddComponent<grass>();
			Look("InsideGround").AddComponent<groundInside>().go_grass = grassObj;
			GameObject fogs = Obj("InsideFog");
			insideFog seasonFog = fogs.AddComponent<insideFog>();
			seasonFog.go_springFog = Fog("SpringFog", fogs);
			seasonFog.go_summerFog = Fog("SummerFog", fogs);
			seasonFog.go_fallFog = Fog("FallFog", fogs);
			seasonFog.go_winterFog = Fog("WinterFog", fogs);
			fogWeather weatherFog = Obj("WeatherFog").AddComponent<fogWeather>();
			weatherFog.f_minDensity = 0.002f;
			weatherFog.f_maxDensity = 0.01f;
			// The fog weathers include both weathers that also get thunder, plus Fog.
			weatherFog.s_foggyWeathers = new[] { "Fog", "Storm", "Blizzard" };
			Obj("InsideSound").AddComponent<insideSound>();
			Look("Window", "Window01").AddComponent<itemSeason>();
			GameObject snow = Obj("WindowSnow");
			weatherParticle flakes = snow.AddComponent<weatherParticle>();
			flakes.season = e_season.Winter;
			// The window snow is tied to winter and to every weather within it.
			flakes.weather = e_weather.All;
			Obj("Flakes", snow).AddComponent<ParticleEmitter>();
		}
	}
}
