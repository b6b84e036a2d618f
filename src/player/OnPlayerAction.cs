/*
 * Declares a delegate type for callbacks that take a Player and a Tile.
 */
using SylaLio;

public delegate void OnPlayerAction(Player player, Tile tile);
