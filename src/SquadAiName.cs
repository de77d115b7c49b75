public enum SquadAiName {
    Guard
}
