/// <summary>
/// Holds the base address that every BD_online_game request is built on.
/// </summary>
public class Config
{
	public const string ServerUri = "http://chessgame.example/chess/index.php";
}
