public enum UILayout
{
	Phone,
	Tablet
}
