namespace Quasalia.Controls.ValvoLor.Rendering
{
    /// <summary>
    /// Camera placement shared by renderers; IValvoLorRenderer inherits it, so renderers expose
    /// these settings directly.
    /// </summary>
    public interface ICameraSettings
    {
        float RotationZ { get; set; }

        float FromZ { get; set; }
    }
}
