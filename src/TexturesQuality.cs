public enum TexturesQuality {
}
