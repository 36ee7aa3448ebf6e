/*
 * Callback run when a sequence of animations is over (AnimationManager.startAnimations).
 */
public delegate void PointeurFonction();
