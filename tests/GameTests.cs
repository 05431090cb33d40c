/*
 * Drives the game only through Program.Run, feeding it command scripts and checking its text
 * output plus the static fields the scripts share. Play resets those statics first, because they
 * outlive each run, and tests run one at a time because every run uses the same static state. Most
 * tests split the output on the echoed commands ("> scene" or "\n> ") and check each piece, so a
 * piece's index counts the commands before it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test plays from the main menu through the example's own command method
public class GameTests {
	/// <summary>
	/// Controller 0 claims Blaine and controller 1 claims Albert. The R1 is the bumper press that
	/// ReceiptsAreAskedForOnceByBumperAndAgainByU shows asking the store for receipts.
	/// </summary>
	const string Claim = "press 0 O\npress 1 O\npress 0 R1\n";
	/// <summary>
	/// Moves the cursor from the steal rule to Play and presses O.
	/// PlayQuitsUnboughtGameAndLoadsBoughtOne shows that this loads Game only when the receipt is
	/// present.
	/// </summary>
	const string Full = Claim + "press 0 DOWN\npress 0 O\n";
	const string Receipt = "banana_brothers_full_game";

	// resets the state that the scripts share, then plays the commands
	static string Play(string commands, bool bought = true) {
		MenuScript.BLAINEcontroller = MenuScript.ALBERTcontroller = 5;
		MenuScript.stealBananaRules = MenuScript.purchased = MenuScript.Checked01 = MenuScript.reqRec = false;
		MenuScript.selected = 0;
		PlayerPrefs.prefs.Clear();
		OuyaSDK.receipts.Clear();
		if (bought) {
			OuyaSDK.receipts.Add(new OuyaSDK.Receipt { identifier = Receipt });
		}
		((List<Vector3>)typeof(HoldBanana).GetField("GrownTrees", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		// Axis values persist between runs, so controllers 0 to 3 are zeroed. Button changes need
		// no reset: Time.frameCount keeps rising across runs, so old entries never match a later
		// frame.
		for (int c = 0; c < 4; c++) {
			OuyaSDK.OuyaInput.SetAxis(c, 0, 0);
			OuyaSDK.OuyaInput.SetAxis(c, 1, 0);
		}
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(commands), output);
		return output.ToString();
	}

	static HoldBanana Player(int n) {
		return GameObject.Find(n == 1 ? "First Person Controller" : "Second First Person Controller").GetComponent<HoldBanana>();
	}

	static int Count(string text, string part) {
		// Regex.Escape makes the part count literally, so its dots and brackets match themselves.
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void MenuClaimsControllersMovesCursorAndTogglesStealRule() {
		// Controller 0's second O does nothing, because it already owns Blaine and Albert is still
		// unclaimed. Controller 2 owns no player, yet it still moves the cursor to 2 and back to
		// 0, and its O toggles the steal rule.
		string output = Play("press 0 O\npress 0 O\npress 1 O\npress 2 DOWN\npress 2 DOWN\npress 2 UP\npress 2 UP\npress 2 O\n", false);
		Assert.Equal(0, MenuScript.BLAINEcontroller);
		Assert.Equal(1, MenuScript.ALBERTcontroller);
		Assert.Contains("> Buy Full Game", output);
		Assert.Equal(0, MenuScript.selected);
		Assert.True(MenuScript.stealBananaRules);
		Assert.Contains("> Steal Bananas: On", output);
	}

	[Fact]
	public void PlayQuitsUnboughtGameAndLoadsBoughtOne() {
		string output = Play(Claim + "press 0 DOWN\npress 0 O\n", false);
		Assert.EndsWith("quit\n", output);
		Assert.DoesNotContain("level Game", output);
		Assert.Contains("level Game", Play(Full));
	}

	[Fact]
	public void BuyIsAnsweredUnpaid() {
		// Two DOWNs take the cursor to Buy. The O then makes a purchase request, which the store
		// answers with failure.
		Play("press 0 O\npress 1 O\npress 0 DOWN\npress 0 DOWN\npress 0 O\n", false);
		Assert.False(MenuScript.purchased);
		Assert.Equal("Please Buy this Game", PlayerPrefs.GetString("BBGamePurchase2"));
	}

	[Fact]
	public void ReceiptsAreAskedForOnceByBumperAndAgainByU() {
		string output = Play("press 0 R1\npress 1 L1\npress 0 U\n", false);
		Assert.Equal(2, Count(output, "RequestReceiptsOnSuccess"));
		Assert.False(MenuScript.purchased);
		output = Play("press 0 R1\npress 0 U\n");
		Assert.Equal(1, Count(output, "RequestReceiptsOnSuccess"));
		Assert.True(MenuScript.purchased);
	}

	[Fact]
	public void ConsoleEventsReachTheMenuOnly() {
		// Each console event is sent twice, once on the menu and once after Game loads, yet each
		// listener name appears once.
		string output = Play("menu\npause\nresume\n" + Full + "menu\npause\nresume\n");
		Assert.Equal(1, Count(output, "OuyaMenuAppearing"));
		Assert.Equal(1, Count(output, "OuyaOnPause"));
		Assert.Equal(1, Count(output, "OuyaOnResume"));
	}

	[Fact]
	public void StickWalksSquaredWithinBoundsAndCameraFollows() {
		// A stick y of −0.5 is negated to 0.5 and squared to 0.25; at walk speed 6 for 60 frames
		// that gives z ≈ 1.5. A full stick for 6 s would reach 36 but stops at 29.99.
		Play(Full + "stick 0 0 -0.5\nwait 1\nstick 0 0 0\n");
		Assert.InRange(Player(1).transform.position.z, 1.4f, 1.6f);
		Play(Full + "stick 0 0 -1\nwait 6\n");
		Assert.Equal(29.99f, Player(1).transform.position.z);
		Assert.Equal(29.99f, GameObject.Find("Camera Blaine").transform.position.z);
	}

	[Fact]
	public void PlantingScoresAndGrowsATreeAwayFromStartsAndSpots() {
		// parts[0] is the output before the first scene command, and parts[1] to parts[4] follow
		// the four scene commands in order.
		string[] parts = Play(Full + "press 0 R1\npress 1 R1\nscene\nstick 0 -1 0\nwait 1\nstick 0 0 0\npress 0 R1\npress 0 L1\nscene\n"
			+ "stick 0 0 1\nwait 1\nstick 0 0 0\npress 0 L1\nwait 4\nscene\nwait 17\nscene\n").Split("> scene");
		Assert.Contains("Too Close (0.00, 1.00, 0.00)", parts[1]);
		Assert.Contains("Too Close (0.00, 1.00, 5.00)", parts[1]);
		Assert.DoesNotContain("Growing a Tree", parts[0]);
		Assert.Contains("Planted Banana Blaine (-6.00, -0.50, 1.00)", parts[2]);
		Assert.Contains("Growing a Tree +10", parts[2]);
		Assert.DoesNotContain("Hand 1 Blaine", parts[2]);
		Assert.Contains("Hand 2 Blaine", parts[2]);
		Assert.Contains("Score: 10", parts[2]);
		Assert.Equal(2, Count(parts[3], "Banana Tree Blaine"));
		Assert.DoesNotContain("Hand 2 Blaine", parts[3]);
		Assert.Contains("Score: 20", parts[3]);
		Assert.DoesNotContain("Too Close", parts[4]);
	}

	[Fact]
	public void EatingScoresWithParticlesAndSound() {
		string[] parts = Play(Full + "press 0 O\nscene\nwait 2.5\nscene\n").Split("> scene");
		Assert.Contains("Yum yum Banana +5", parts[0]);
		Assert.Contains("sound: First Person Controller", parts[0]);
		Assert.Contains("Eat Particles Blaine", parts[1]);
		Assert.DoesNotContain("Eat Particles Blaine", parts[2]);
		Assert.Equal(5, Player(1).score);
	}

	[Fact]
	public void PickingUpFillsHandsStealsByRuleAndOneBananaGoesToOnePlayer() {
		// After the O, the stick walks Blaine left toward both of his bananas.
		string output = Play(Full + "press 0 O\nstick 0 -1 0\nwait 2\nscene\n");
		Assert.Contains("Hand 1 Blaine", output);
		Assert.Contains("Hand 2 Blaine", output);
		Assert.DoesNotContain("Banana Blaine", output);

		string[] parts = Play(Full + "stick 1 -1 0\nwait 0.02\nstick 0 -1 0\nwait 1\nstick 0 0 0\nscene\nwait 1\n").Split("> scene");
		Assert.Contains("Hand 2 Blaine", parts[1]);
		Assert.DoesNotContain("Hand 2 Albert", parts[1]);
		Assert.True(Player(2).bananahand2);
		Assert.Equal(0, Player(1).score);

		// With the steal rule switched on, Albert walks onto Blaine's bananas first.
		output = Play(Claim + "press 0 O\npress 0 DOWN\npress 0 O\nstick 1 -1 0\nwait 1\n");
		Assert.Contains("He Took Your Banana +1", output);
		Assert.Equal(1, Player(1).score);
	}

	[Fact]
	public void RottingCostsTheOwnerButNeverLeavesAScoreBelowZero() {
		string output = Play(Full + "press 0 O\nwait 10\n");
		Assert.Contains("Rotten Banana -2", output);
		Assert.Equal(1, Player(1).score);
		Assert.Equal(0, Player(2).score);
	}

	[Fact]
	public void RoundRunsOutToWinnerAndKeepsTheHighScore() {
		// parts[0] is "level MainMenu" and parts[1] to [5] are Full. So [7] follows wait 0.2, [8]
		// follows wait 300, [10] is the menu after A, [11] follows wait 301 and [13] follows the
		// last wait.
		string[] parts = Play(Full + "press 0 O\nwait 0.2\nwait 300\npress 0 A\npress 0 O\nwait 301\npress 1 A\nwait 0.02\n").Split("\n> ");
		Assert.Contains("Time Left: 4:59", parts[7]);
		Assert.Contains("BLAINE WINS! Press A to return to main menu.", parts[8]);
		Assert.Contains("NEW HIGH SCORE!", parts[8]);
		Assert.Contains("High Score: 1 by Blaine", parts[10]);
		Assert.Contains("GAME ENDS IN A TIE!", parts[11]);
		Assert.DoesNotContain("NEW HIGH SCORE!", parts[11]);
		Assert.Contains("High Score: 1 by Blaine", parts[13]);
		// No timer text may show 60 seconds.
		Assert.DoesNotContain(":60", string.Join("", parts));
	}
}
