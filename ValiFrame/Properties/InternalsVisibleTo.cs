using System.Runtime.CompilerServices;

// 018's DataSequence.cs and M8195AConstants.cs are built here (013 and 002 share them); M8195A calls their internal members.
[assembly: InternalsVisibleTo("018_TelbeRenValiFrameInstruments")]
