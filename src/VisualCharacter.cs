/// <summary>
/// The characters that have poses and notebook pages.
/// </summary>
public enum VisualCharacter { Elie, Cho, Lydia, Adam, Anon }
