/// <summary>
/// While __stayemty is set the player's tank is held still.
/// </summary>
public class GunPlayer {
	public static bool __stayemty;
}
