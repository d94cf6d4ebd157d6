// Stand-in for Wwise's WwiseObjectType: the kinds of Wwise project objects a reference can name.
public enum WwiseObjectType
{
    None,
    AcousticTexture,
    AuxBus
}
