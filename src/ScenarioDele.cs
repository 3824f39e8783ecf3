/// <summary>
/// Declares two parameterless delegates, one returning nothing, one returning bool.
/// </summary>
public delegate void ScenarioDele();

public delegate bool IsInput();
