public class SquadBehaviour {
}
