using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs with no place in either scene: each test builds the few objects it needs.</summary>
public class LooseTests : GameTest {

	[Fact]
	public void GoldCounterCountsUpTo2400AndRemovesTheBurst() {
		Host.LevelBuilder = level => {
			GameObject gold = Build.Ui("gold", null, typeof(CdrOfGoldCntr));
			GameObject burst = Build.Obj("burst");
			burst.SetActive(false);
			GameObject text = Build.Ui("text", null, typeof(Text), typeof(NumberCounter));
			Build.Set(gold.GetComponent<CdrOfGoldCntr>(), "burst", burst.transform);
			Build.Set(gold.GetComponent<CdrOfGoldCntr>(), "goldtext", text.transform);
			Build.Set(text.GetComponent<NumberCounter>(), "burst", burst.transform);
			Build.Set(text.GetComponent<NumberCounter>(), "show", text.GetComponent<Text>());
			Build.Set(Build.Obj("end", null, typeof(SetEndCanvas)).GetComponent<SetEndCanvas>(), "goldcvs", gold.transform);
		};
		Host.LoadLevel(5);
		Host.Frames(29);
		Assert.False(At("burst").activeSelf);
		Host.Frame();
		Assert.True(At("burst").activeSelf);
		Assert.Equal("37", Get<Text>("text").text);
		Host.Frames(70);
		Assert.Equal("2400", Get<Text>("text").text);
		Assert.Null(At("burst"));
	}
}
