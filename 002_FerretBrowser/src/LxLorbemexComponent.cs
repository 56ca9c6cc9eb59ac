/*
 * Delegate types that convert between a string and an object, one for each direction.
 */
using System;

public delegate Object Deserialize(String data);
public delegate String Serialize(Object data);
