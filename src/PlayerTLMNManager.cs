using UnityEngine;

// ### TLMN

public class PlayerTLMNManager {
	
}
