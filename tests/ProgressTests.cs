/*
 * Checks that money, won levels and bought boats written by SaveGame are read back when
 * Scenes.Start runs again; the expected arrays show two level slots and seven boat slots.
 */
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void Progress_saved_by_one_game_is_loaded_when_the_game_starts_again()
    {
        GameManager.Instance.money = 1234;
        GameManager.Instance.winned_levels[1] = true;
        GameManager.Instance.purchased_boats[3] = true;
        GameManager.Instance.SaveGame();

        Scenes.Start(false);

        Assert.Equal(1234, GameManager.Instance.money);
        Assert.Equal(new[] { false, true }, GameManager.Instance.winned_levels);
        Assert.Equal(new[] { true, false, false, true, false, false, false }, GameManager.Instance.purchased_boats);
    }
}
