/*
 * The game's physics layers that the scripts compare contacts with.
 */
public enum Layer {
    GROUND = 8,
    PLAYER = 9
}
