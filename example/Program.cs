/*
 * Drives the example game without a player: Main loads the menu, clicks through, lets time pass,
 * pulls the lever and sends the hammer its hit. Play steps frames of Scenes.Frame seconds and
 * calls Show after each one, and Show prints the level name plus the visible HUD texts only when
 * that line has changed.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the main menu and Level1 through to the win, and loads Level2, printing the HUD as it
/// changes.
/// </summary>
public static class Program
{
	static string shown;

	static void Show()
	{
		string now = Application.loadedLevelName;
		foreach (string name in new string[] { "Timer", "Goal", "Message" })
		{
			GameObject text = GameObject.Find(name);
			if (text != null && text.renderer.enabled && text.GetComponent<TextMesh>().text != null)
				now += " | " + text.GetComponent<TextMesh>().text;
		}
		if (now != shown)
			Console.WriteLine(shown = now);
	}

	static void Play(float seconds)
	{
		for (float t = 0; t < seconds; t += Scenes.Frame)
		{
			Engine.Step(Scenes.Frame);
			Show();
		}
	}

	public static void Main()
	{
		Scenes.Load("mainMenu");
		Show();
		Scenes.Click(GameObject.Find("Play"));
		Play(2.5f);
		GameObject steve = GameObject.FindGameObjectWithTag("Steve");
		Console.WriteLine("A Steve walks at " + steve.transform.position);
		Scenes.Click(GameObject.Find("Lever"));
		Console.WriteLine("The lever swings the hammer: " + GameObject.Find("Hammer").animation.IsPlaying("Default"));
		// Nothing simulates contact, so the hammer's hit on this Steve is sent as a message.
		GameObject.Find("Hammer").SendMessage("OnCollisionEnter", new Collision { collider = steve.collider });
		Play(0.5f);
		Scenes.Click(GameObject.FindGameObjectWithTag("NextLevel"));
		Play(0.2f);
	}
}
