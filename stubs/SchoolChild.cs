// Stand-in for the fish-flocking asset's script, which the game's scripts only switch off.
public class SchoolChild : UnityEngine.MonoBehaviour {}
