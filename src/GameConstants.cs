/// <summary>
/// Opens the promoted games through the host Android activity's Game1, Game2 and Game3 methods.
/// </summary>
public static class GameConstants {

    public static void Game1() {
        AdController.CallActivity("Game1");
    }

    public static void Game2() {
        AdController.CallActivity("Game2");
    }

    public static void Game3() {
        AdController.CallActivity("Game3");
    }
}
