//<VFBuilderSuite Version="307">
#region References

using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Exceptions;
using TelbeRen.ValiFrame.Instruments;
using System;
using System.ServiceModel;

#endregion

namespace TelbeRen.ValiFrame.Instruments
{
  /// <summary>
  /// Component whose factory override creates a fresh VFAgN4903 on every call instead of sharing
  /// one instance.
  /// </summary>
  public class VFInstanceCreator : VFComponent
  {

    override public IVFComponentClass CreateInstance()
    {
      IVFComponentClass instance = new VFAgN4903();
      // OnCreate runs before returning, so callers receive the instance only after that hook has
      // run.
      instance.OnCreate();
      return instance;
    }
  }
}
//</VFBuilderSuite>
