// Stand-in for the CountriesFlags plugin, which asks a location server for the player's country and
// loads its flag. There is no network here: GetLocation calls back next frame with a network error,
// so the game's own fallback runs; LoadFlag gives a blank sprite named by the country code.
using System;
using UnityEngine;

public static class CountriesFlags
{
    public class LocationData
    {
        public string countryCode;
    }

    public static void GetLocation(MonoBehaviour owner, Action<LocationData, bool> callback)
    {
        EngineLoop.Post(() => callback(null, true));
    }

    public static Sprite LoadFlag(string countryCode)
    {
        Sprite flag = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        flag.name = countryCode;
        return flag;
    }
}
