/// <summary>
/// Task callback signature that takes a TaskParam and returns a bool.
/// </summary>
public delegate bool taskfunc(TaskParam param);
