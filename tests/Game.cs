// The tests' way into the game: the example's start, its commands, and the marbles that the
// cannon fires.
using System.Linq;
using UnityEngine;

static class Game
{
    // The menu as the example starts it, then Play: the game scene after its first frame.
    public static void Play()
    {
        Scenes.Start();
        Host.Click("PlayGame");
        Host.Wait(2 / 60f);
    }

    public static void Frame() => Host.Wait(1 / 60f);

    public static T Get<T>(string word) => Host.Find(word).GetComponent<T>();

    public static int Count(string word) => PlayerLoop.Running.Count(o => o.name == word || o.tag == word);

    // The newest marble in flight, waiting for the cannon to fire one where there is none.
    public static GameObject FiredMarble()
    {
        for (int frame = 0; frame < 600; frame++)
        {
            GameObject marble = PlayerLoop.Running.LastOrDefault(o => o.name == "Marble(Clone)" && o.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic);
            if (marble != null)
            {
                return marble;
            }
            Frame();
        }
        throw new Xunit.Sdk.XunitException("the cannon fired no marble");
    }

    // A marble fired and sent through pins of these tags, one after another.
    public static GameObject MarbleThrough(params string[] pinTags)
    {
        GameObject marble = FiredMarble();
        GameObject pin = Host.Find("Pin(Clone)");
        foreach (string pinTag in pinTags)
        {
            pin.tag = pinTag;
            PlayerLoop.Contact(marble, pin);
        }
        return marble;
    }
}
