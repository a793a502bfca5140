/*
 * Field attribute that stores a method name and a button width. The width starts from the static
 * default as it is when each attribute is constructed.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute {
  public static float kDefaultButtonWidth = 80;

  public readonly string MethodName;

  private float _buttonWidth = kDefaultButtonWidth;
  public float ButtonWidth {
    get { return _buttonWidth; }
    set { _buttonWidth = value;}
  }

  public InspectorButtonAttribute(string MethodName) {
    this.MethodName = MethodName;
  }
}
