using UnityEngine;

/**	 
  *	\file FollowCam2D.cs
  *	
  *	\brief Script de la camera suivant le perso
  *
  *	\details Ce script permet de faire une camera qui suit le personnage (pour le moment seulement en x et y, pas en z)
  *  il permet aussi de faire sortir de l'ecran le personnage de quelques pixels afin d'avoir une vue plus dégagée. 
  *	
  *	\version 0.1
  *	\date 05/11/12 
  */

/*!
  *	\class 
  *	\brief Caméra qui suit le personnage
  */
public class FollowCam2D : MonoBehaviour 
{
	/// <summary>
	/// When null, FixedUpdate leaves the camera where it is.
	/// </summary>
	public 	Transform 	target;		//!< Permet de passer en paramètre la cible que doit suivre la camera
	private float		origDist;	//!< stock la distance initiale avec la cible (initialisée au démarrage du script)
	/// <summary>
	/// Used negated as the camera z; holding LeftControl makes it five times the start value, e.g.
	/// 10 gives z = -50.
	/// </summary>
	public float 		distance	= 10.0f;	//!< la distance devant la caera qui va dedans
	/// <summary>
	/// Added before the bound checks, so the corners limit the camera, not the player.
	/// </summary>
	public float 		extraHeight	= 2.0f;		//!< Permet de rajouter de la longueur au regard de la camera pour avoir le personnage un peu sur l'écran
	public Vector2 		botLeftCorner	= new Vector2 (-100,-100);	//!< Premiere position de la camera
	public Vector2 		topRightCorner	= new Vector2 ( 100, 100);	//!< Seconde position de la camera


	/**
		*	\fn 	
		*	\brief sert a initialiser la distance initiale
		*/	
	void Start ()
	{
		// Zoom is always computed from this saved value, so holding the key never compounds it.
		origDist = distance;
	}

	/**
		*	\fn 	
		*	\brief travaille sur la position de la camera
		*/	
	void FixedUpdate () 
	{
		//on vérifie que la cible est bien définie
		if (target)
		{
			//on voit s'il faut faire un zoom arriere (appuye sur la touche ctrl gauche)
			if (Input.GetKey (KeyCode.LeftControl))
				distance = origDist * 5;
			else
				distance=origDist;

			//on crée la position où la camera va se placer
			Vector3 targetPos = target.position+Vector3.up*extraHeight;
			
			//on converti la distance qui est un float en Float3
			targetPos.z = -distance;

			//on commence par bien placer la camera par rapport au bord left, top, right et bot
			if ( targetPos.x < botLeftCorner.x )
				targetPos = new Vector3 (botLeftCorner.x , targetPos.y, targetPos.z);
			// Runs after the lower-bound check, so if botLeftCorner exceeds topRightCorner on an
			// axis, topRightCorner wins.
			if ( targetPos.x > topRightCorner.x )
				targetPos = new Vector3 (topRightCorner.x , targetPos.y, targetPos.z);
			if ( targetPos.y < botLeftCorner.y )
				targetPos = new Vector3 (targetPos.x , botLeftCorner.y, targetPos.z);
			if ( targetPos.y > topRightCorner.y )
				targetPos = new Vector3 (targetPos.x , topRightCorner.y, targetPos.z);


			//je remarque qu'il ne met pas à la bonne hauteur le joueur car l'ecran ne rempli pas 16:9 mais moins car il depasse le cadre.
			transform.position -= (transform.position - targetPos)*.25f;
		}
	}
	
	/**
		*	\fn 	void 	
		*	\brief recupere cible
		*/	
	public void SetTarget(Transform inTarget){
		target=inTarget;		
	}
}
