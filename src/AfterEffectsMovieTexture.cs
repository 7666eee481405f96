using UnityEngine;

/// <summary>
/// Layer types for After Effect movies.
/// </summary>
public enum AELayerType { COMPOSITION, FOOTAGE }

/// <summary>
/// Source types for footage.
/// </summary>
public enum AEFootageType { SolidSource, FileSource }

/// <summary>
/// Blending types for the layers.
/// </summary>
public enum AELayerBlendingType { NORMAL, ADD }

/// <summary>
/// Simple or advanced.
/// </summary>
public enum AESettingsMode { Simple, Advanced }

/// <summary>
/// Wrap modes.
/// </summary>
public enum AEWrapMode { Once, Loop}
