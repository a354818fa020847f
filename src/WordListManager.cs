/*
 * Loads a fixed set of newline-separated word lists from Unity Resources once, in the static
 * constructor, and answers word checks and random word picks from them. The lists used for word
 * checks are held as one array per first letter and per length from 3 to 7. CheckWord builds a key
 * from the lowered word's first character and its length to choose which array to search linearly.
 * Three further lists back the random pickers, which choose a line uniformly and cut it into
 * one-character strings plus trailing fields taken at fixed character positions. All state is
 * static and filled before any member runs, so the first touch of the class pays the whole loading
 * cost.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static, so there is a single shared copy of every list for the whole run; nothing here resets or
/// reloads the lists after the static constructor finishes.
/// </summary>
public static class WordListManager {

	/// <summary>
	/// Each field pair below holds one loaded text asset and the lines split from its text. The
	/// letter and number in the names follow the resource path each pair is loaded from, and this
	/// block serves three-character words.
	/// </summary>
	static TextAsset WordListA_3;
	static string[] WordArrayA_3;
	static TextAsset WordListB_3;
	static string[] WordArrayB_3;
	static TextAsset WordListC_3;
	static string[] WordArrayC_3;
	static TextAsset WordListD_3;
	static string[] WordArrayD_3;
	static TextAsset WordListE_3;
	static string[] WordArrayE_3;
	static TextAsset WordListF_3;
	static string[] WordArrayF_3;
	static TextAsset WordListG_3;
	static string[] WordArrayG_3;
	static TextAsset WordListH_3;
	static string[] WordArrayH_3;
	static TextAsset WordListI_3;
	static string[] WordArrayI_3;
	static TextAsset WordListJ_3;
	static string[] WordArrayJ_3;
	static TextAsset WordListK_3;
	static string[] WordArrayK_3;
	static TextAsset WordListL_3;
	static string[] WordArrayL_3;
	static TextAsset WordListM_3;
	static string[] WordArrayM_3;
	static TextAsset WordListN_3;
	static string[] WordArrayN_3;
	static TextAsset WordListO_3;
	static string[] WordArrayO_3;
	static TextAsset WordListP_3;
	static string[] WordArrayP_3;
	static TextAsset WordListQ_3;
	static string[] WordArrayQ_3;
	static TextAsset WordListR_3;
	static string[] WordArrayR_3;
	static TextAsset WordListS_3;
	static string[] WordArrayS_3;
	static TextAsset WordListT_3;
	static string[] WordArrayT_3;
	static TextAsset WordListU_3;
	static string[] WordArrayU_3;
	static TextAsset WordListV_3;
	static string[] WordArrayV_3;
	static TextAsset WordListW_3;
	static string[] WordArrayW_3;
	static TextAsset WordListX_3;
	static string[] WordArrayX_3;
	static TextAsset WordListY_3;
	static string[] WordArrayY_3;
	static TextAsset WordListZ_3;
	static string[] WordArrayZ_3;
	
	/// <summary>
	/// Same layout for four-character words; CheckWord reaches one of these arrays only when the
	/// lowered input has exactly this length.
	/// </summary>
	static TextAsset WordListA_4;
	static string[] WordArrayA_4;
	static TextAsset WordListB_4;
	static string[] WordArrayB_4;
	static TextAsset WordListC_4;
	static string[] WordArrayC_4;
	static TextAsset WordListD_4;
	static string[] WordArrayD_4;
	static TextAsset WordListE_4;
	static string[] WordArrayE_4;
	static TextAsset WordListF_4;
	static string[] WordArrayF_4;
	static TextAsset WordListG_4;
	static string[] WordArrayG_4;
	static TextAsset WordListH_4;
	static string[] WordArrayH_4;
	static TextAsset WordListI_4;
	static string[] WordArrayI_4;
	static TextAsset WordListJ_4;
	static string[] WordArrayJ_4;
	static TextAsset WordListK_4;
	static string[] WordArrayK_4;
	static TextAsset WordListL_4;
	static string[] WordArrayL_4;
	static TextAsset WordListM_4;
	static string[] WordArrayM_4;
	static TextAsset WordListN_4;
	static string[] WordArrayN_4;
	static TextAsset WordListO_4;
	static string[] WordArrayO_4;
	static TextAsset WordListP_4;
	static string[] WordArrayP_4;
	static TextAsset WordListQ_4;
	static string[] WordArrayQ_4;
	static TextAsset WordListR_4;
	static string[] WordArrayR_4;
	static TextAsset WordListS_4;
	static string[] WordArrayS_4;
	static TextAsset WordListT_4;
	static string[] WordArrayT_4;
	static TextAsset WordListU_4;
	static string[] WordArrayU_4;
	static TextAsset WordListV_4;
	static string[] WordArrayV_4;
	static TextAsset WordListW_4;
	static string[] WordArrayW_4;
	static TextAsset WordListX_4;
	static string[] WordArrayX_4;
	static TextAsset WordListY_4;
	static string[] WordArrayY_4;
	static TextAsset WordListZ_4;
	static string[] WordArrayZ_4;
	
	/// <summary>
	/// Five-character lists, laid out the same way as the blocks above.
	/// </summary>
	static TextAsset WordListA_5;
	static string[] WordArrayA_5;
	static TextAsset WordListB_5;
	static string[] WordArrayB_5;
	static TextAsset WordListC_5;
	static string[] WordArrayC_5;
	static TextAsset WordListD_5;
	static string[] WordArrayD_5;
	static TextAsset WordListE_5;
	static string[] WordArrayE_5;
	static TextAsset WordListF_5;
	static string[] WordArrayF_5;
	static TextAsset WordListG_5;
	static string[] WordArrayG_5;
	static TextAsset WordListH_5;
	static string[] WordArrayH_5;
	static TextAsset WordListI_5;
	static string[] WordArrayI_5;
	static TextAsset WordListJ_5;
	static string[] WordArrayJ_5;
	static TextAsset WordListK_5;
	static string[] WordArrayK_5;
	static TextAsset WordListL_5;
	static string[] WordArrayL_5;
	static TextAsset WordListM_5;
	static string[] WordArrayM_5;
	static TextAsset WordListN_5;
	static string[] WordArrayN_5;
	static TextAsset WordListO_5;
	static string[] WordArrayO_5;
	static TextAsset WordListP_5;
	static string[] WordArrayP_5;
	static TextAsset WordListQ_5;
	static string[] WordArrayQ_5;
	static TextAsset WordListR_5;
	static string[] WordArrayR_5;
	static TextAsset WordListS_5;
	static string[] WordArrayS_5;
	static TextAsset WordListT_5;
	static string[] WordArrayT_5;
	static TextAsset WordListU_5;
	static string[] WordArrayU_5;
	static TextAsset WordListV_5;
	static string[] WordArrayV_5;
	static TextAsset WordListW_5;
	static string[] WordArrayW_5;
	static TextAsset WordListX_5;
	static string[] WordArrayX_5;
	static TextAsset WordListY_5;
	static string[] WordArrayY_5;
	static TextAsset WordListZ_5;
	static string[] WordArrayZ_5;
	
	/// <summary>
	/// Six-character lists, laid out the same way as the blocks above.
	/// </summary>
	static TextAsset WordListA_6;
	static string[] WordArrayA_6;
	static TextAsset WordListB_6;
	static string[] WordArrayB_6;
	static TextAsset WordListC_6;
	static string[] WordArrayC_6;
	static TextAsset WordListD_6;
	static string[] WordArrayD_6;
	static TextAsset WordListE_6;
	static string[] WordArrayE_6;
	static TextAsset WordListF_6;
	static string[] WordArrayF_6;
	static TextAsset WordListG_6;
	static string[] WordArrayG_6;
	static TextAsset WordListH_6;
	static string[] WordArrayH_6;
	static TextAsset WordListI_6;
	static string[] WordArrayI_6;
	static TextAsset WordListJ_6;
	static string[] WordArrayJ_6;
	static TextAsset WordListK_6;
	static string[] WordArrayK_6;
	static TextAsset WordListL_6;
	static string[] WordArrayL_6;
	static TextAsset WordListM_6;
	static string[] WordArrayM_6;
	static TextAsset WordListN_6;
	static string[] WordArrayN_6;
	static TextAsset WordListO_6;
	static string[] WordArrayO_6;
	static TextAsset WordListP_6;
	static string[] WordArrayP_6;
	static TextAsset WordListQ_6;
	static string[] WordArrayQ_6;
	static TextAsset WordListR_6;
	static string[] WordArrayR_6;
	static TextAsset WordListS_6;
	static string[] WordArrayS_6;
	static TextAsset WordListT_6;
	static string[] WordArrayT_6;
	static TextAsset WordListU_6;
	static string[] WordArrayU_6;
	static TextAsset WordListV_6;
	static string[] WordArrayV_6;
	static TextAsset WordListW_6;
	static string[] WordArrayW_6;
	static TextAsset WordListX_6;
	static string[] WordArrayX_6;
	static TextAsset WordListY_6;
	static string[] WordArrayY_6;
	static TextAsset WordListZ_6;
	static string[] WordArrayZ_6;
	
	/// <summary>
	/// Seven is the longest length with arrays, so longer input never matches a case in CheckWord
	/// and falls through to its default branch.
	/// </summary>
	static TextAsset WordListA_7;
	static string[] WordArrayA_7;
	static TextAsset WordListB_7;
	static string[] WordArrayB_7;
	static TextAsset WordListC_7;
	static string[] WordArrayC_7;
	static TextAsset WordListD_7;
	static string[] WordArrayD_7;
	static TextAsset WordListE_7;
	static string[] WordArrayE_7;
	static TextAsset WordListF_7;
	static string[] WordArrayF_7;
	static TextAsset WordListG_7;
	static string[] WordArrayG_7;
	static TextAsset WordListH_7;
	static string[] WordArrayH_7;
	static TextAsset WordListI_7;
	static string[] WordArrayI_7;
	static TextAsset WordListJ_7;
	static string[] WordArrayJ_7;
	static TextAsset WordListK_7;
	static string[] WordArrayK_7;
	static TextAsset WordListL_7;
	static string[] WordArrayL_7;
	static TextAsset WordListM_7;
	static string[] WordArrayM_7;
	static TextAsset WordListN_7;
	static string[] WordArrayN_7;
	static TextAsset WordListO_7;
	static string[] WordArrayO_7;
	static TextAsset WordListP_7;
	static string[] WordArrayP_7;
	static TextAsset WordListQ_7;
	static string[] WordArrayQ_7;
	static TextAsset WordListR_7;
	static string[] WordArrayR_7;
	static TextAsset WordListS_7;
	static string[] WordArrayS_7;
	static TextAsset WordListT_7;
	static string[] WordArrayT_7;
	static TextAsset WordListU_7;
	static string[] WordArrayU_7;
	static TextAsset WordListV_7;
	static string[] WordArrayV_7;
	static TextAsset WordListW_7;
	static string[] WordArrayW_7;
	static TextAsset WordListX_7;
	static string[] WordArrayX_7;
	static TextAsset WordListY_7;
	static string[] WordArrayY_7;
	static TextAsset WordListZ_7;
	static string[] WordArrayZ_7;
	
	/// <summary>
	/// CheckWord never searches these three lists. They feed GetAnagram, GetChestWord and
	/// GetTrapWord, which read characters at fixed positions in a randomly chosen line, so these
	/// lines follow a positional layout rather than holding plain words.
	/// </summary>
	static TextAsset WordListAna;
	static string[] WordArrayAna;
	static TextAsset WordListChest;
	static string[] WordArrayChest;
	static TextAsset WordListTrap;
	static string[] WordArrayTrap;
	
	// Setup the global word dictionaries
	static WordListManager() {
		// Runs once, before the first access to any static member, and the runtime runs it on one
		// thread only. If a Resources.Load call returns null or an asset that is not a TextAsset,
		// the as-cast yields null and reading .text throws. The class then fails to initialize,
		// and every later access to it throws TypeInitializationException.
		Debug.Log("WORD LIST POPULATING...\n");
		// Resources.Load takes a path relative to a Resources folder with no file extension, and
		// the typeof(TextAsset) argument limits the match to text assets.
		WordListA_3 = Resources.Load("WordList/WordList_A_3", typeof(TextAsset)) as TextAsset;
		// Split on '\n' keeps empty entries and leaves every other character in place, so a line
		// must equal the word exactly for IndexOf to find it. Text that ends in a newline also
		// yields an empty final entry. Example: the text cat, newline, cow, newline gives three
		// entries: cat, cow and an empty string.
		WordArrayA_3 = WordListA_3.text.Split('\n');
		WordListB_3 = Resources.Load("WordList/WordList_B_3", typeof(TextAsset)) as TextAsset;
		WordArrayB_3 = WordListB_3.text.Split('\n');
		WordListC_3 = Resources.Load("WordList/WordList_C_3", typeof(TextAsset)) as TextAsset;
		WordArrayC_3 = WordListC_3.text.Split('\n');
		WordListD_3 = Resources.Load("WordList/WordList_D_3", typeof(TextAsset)) as TextAsset;
		WordArrayD_3 = WordListD_3.text.Split('\n');
		WordListE_3 = Resources.Load("WordList/WordList_E_3", typeof(TextAsset)) as TextAsset;
		WordArrayE_3 = WordListE_3.text.Split('\n');
		WordListF_3 = Resources.Load("WordList/WordList_F_3", typeof(TextAsset)) as TextAsset;
		WordArrayF_3 = WordListF_3.text.Split('\n');
		WordListG_3 = Resources.Load("WordList/WordList_G_3", typeof(TextAsset)) as TextAsset;
		WordArrayG_3 = WordListG_3.text.Split('\n');
		WordListH_3 = Resources.Load("WordList/WordList_H_3", typeof(TextAsset)) as TextAsset;
		WordArrayH_3 = WordListH_3.text.Split('\n');
		WordListI_3 = Resources.Load("WordList/WordList_I_3", typeof(TextAsset)) as TextAsset;
		WordArrayI_3 = WordListI_3.text.Split('\n');
		WordListJ_3 = Resources.Load("WordList/WordList_J_3", typeof(TextAsset)) as TextAsset;
		WordArrayJ_3 = WordListJ_3.text.Split('\n');
		WordListK_3 = Resources.Load("WordList/WordList_K_3", typeof(TextAsset)) as TextAsset;
		WordArrayK_3 = WordListK_3.text.Split('\n');
		WordListL_3 = Resources.Load("WordList/WordList_L_3", typeof(TextAsset)) as TextAsset;
		WordArrayL_3 = WordListL_3.text.Split('\n');
		WordListM_3 = Resources.Load("WordList/WordList_M_3", typeof(TextAsset)) as TextAsset;
		WordArrayM_3 = WordListM_3.text.Split('\n');
		WordListN_3 = Resources.Load("WordList/WordList_N_3", typeof(TextAsset)) as TextAsset;
		WordArrayN_3 = WordListN_3.text.Split('\n');
		WordListO_3 = Resources.Load("WordList/WordList_O_3", typeof(TextAsset)) as TextAsset;
		WordArrayO_3 = WordListO_3.text.Split('\n');
		WordListP_3 = Resources.Load("WordList/WordList_P_3", typeof(TextAsset)) as TextAsset;
		WordArrayP_3 = WordListP_3.text.Split('\n');
		WordListQ_3 = Resources.Load("WordList/WordList_Q_3", typeof(TextAsset)) as TextAsset;
		WordArrayQ_3 = WordListQ_3.text.Split('\n');
		WordListR_3 = Resources.Load("WordList/WordList_R_3", typeof(TextAsset)) as TextAsset;
		WordArrayR_3 = WordListR_3.text.Split('\n');
		WordListS_3 = Resources.Load("WordList/WordList_S_3", typeof(TextAsset)) as TextAsset;
		WordArrayS_3 = WordListS_3.text.Split('\n');
		WordListT_3 = Resources.Load("WordList/WordList_T_3", typeof(TextAsset)) as TextAsset;
		WordArrayT_3 = WordListT_3.text.Split('\n');
		WordListU_3 = Resources.Load("WordList/WordList_U_3", typeof(TextAsset)) as TextAsset;
		WordArrayU_3 = WordListU_3.text.Split('\n');
		WordListV_3 = Resources.Load("WordList/WordList_V_3", typeof(TextAsset)) as TextAsset;
		WordArrayV_3 = WordListV_3.text.Split('\n');
		WordListW_3 = Resources.Load("WordList/WordList_W_3", typeof(TextAsset)) as TextAsset;
		WordArrayW_3 = WordListW_3.text.Split('\n');
		WordListX_3 = Resources.Load("WordList/WordList_X_3", typeof(TextAsset)) as TextAsset;
		WordArrayX_3 = WordListX_3.text.Split('\n');
		WordListY_3 = Resources.Load("WordList/WordList_Y_3", typeof(TextAsset)) as TextAsset;
		WordArrayY_3 = WordListY_3.text.Split('\n');
		WordListZ_3 = Resources.Load("WordList/WordList_Z_3", typeof(TextAsset)) as TextAsset;
		WordArrayZ_3 = WordListZ_3.text.Split('\n');
		// Four-character lists follow in the same letter order; each load and split stands alone,
		// so the order of these pairs has no effect on lookups.
		WordListA_4 = Resources.Load("WordList/WordList_A_4", typeof(TextAsset)) as TextAsset;
		WordArrayA_4 = WordListA_4.text.Split('\n');
		WordListB_4 = Resources.Load("WordList/WordList_B_4", typeof(TextAsset)) as TextAsset;
		WordArrayB_4 = WordListB_4.text.Split('\n');
		WordListC_4 = Resources.Load("WordList/WordList_C_4", typeof(TextAsset)) as TextAsset;
		WordArrayC_4 = WordListC_4.text.Split('\n');
		WordListD_4 = Resources.Load("WordList/WordList_D_4", typeof(TextAsset)) as TextAsset;
		WordArrayD_4 = WordListD_4.text.Split('\n');
		WordListE_4 = Resources.Load("WordList/WordList_E_4", typeof(TextAsset)) as TextAsset;
		WordArrayE_4 = WordListE_4.text.Split('\n');
		WordListF_4 = Resources.Load("WordList/WordList_F_4", typeof(TextAsset)) as TextAsset;
		WordArrayF_4 = WordListF_4.text.Split('\n');
		WordListG_4 = Resources.Load("WordList/WordList_G_4", typeof(TextAsset)) as TextAsset;
		WordArrayG_4 = WordListG_4.text.Split('\n');
		WordListH_4 = Resources.Load("WordList/WordList_H_4", typeof(TextAsset)) as TextAsset;
		WordArrayH_4 = WordListH_4.text.Split('\n');
		WordListI_4 = Resources.Load("WordList/WordList_I_4", typeof(TextAsset)) as TextAsset;
		WordArrayI_4 = WordListI_4.text.Split('\n');
		WordListJ_4 = Resources.Load("WordList/WordList_J_4", typeof(TextAsset)) as TextAsset;
		WordArrayJ_4 = WordListJ_4.text.Split('\n');
		WordListK_4 = Resources.Load("WordList/WordList_K_4", typeof(TextAsset)) as TextAsset;
		WordArrayK_4 = WordListK_4.text.Split('\n');
		WordListL_4 = Resources.Load("WordList/WordList_L_4", typeof(TextAsset)) as TextAsset;
		WordArrayL_4 = WordListL_4.text.Split('\n');
		WordListM_4 = Resources.Load("WordList/WordList_M_4", typeof(TextAsset)) as TextAsset;
		WordArrayM_4 = WordListM_4.text.Split('\n');
		WordListN_4 = Resources.Load("WordList/WordList_N_4", typeof(TextAsset)) as TextAsset;
		WordArrayN_4 = WordListN_4.text.Split('\n');
		WordListO_4 = Resources.Load("WordList/WordList_O_4", typeof(TextAsset)) as TextAsset;
		WordArrayO_4 = WordListO_4.text.Split('\n');
		WordListP_4 = Resources.Load("WordList/WordList_P_4", typeof(TextAsset)) as TextAsset;
		WordArrayP_4 = WordListP_4.text.Split('\n');
		WordListQ_4 = Resources.Load("WordList/WordList_Q_4", typeof(TextAsset)) as TextAsset;
		WordArrayQ_4 = WordListQ_4.text.Split('\n');
		WordListR_4 = Resources.Load("WordList/WordList_R_4", typeof(TextAsset)) as TextAsset;
		WordArrayR_4 = WordListR_4.text.Split('\n');
		WordListS_4 = Resources.Load("WordList/WordList_S_4", typeof(TextAsset)) as TextAsset;
		WordArrayS_4 = WordListS_4.text.Split('\n');
		WordListT_4 = Resources.Load("WordList/WordList_T_4", typeof(TextAsset)) as TextAsset;
		WordArrayT_4 = WordListT_4.text.Split('\n');
		WordListU_4 = Resources.Load("WordList/WordList_U_4", typeof(TextAsset)) as TextAsset;
		WordArrayU_4 = WordListU_4.text.Split('\n');
		WordListV_4 = Resources.Load("WordList/WordList_V_4", typeof(TextAsset)) as TextAsset;
		WordArrayV_4 = WordListV_4.text.Split('\n');
		WordListW_4 = Resources.Load("WordList/WordList_W_4", typeof(TextAsset)) as TextAsset;
		WordArrayW_4 = WordListW_4.text.Split('\n');
		WordListX_4 = Resources.Load("WordList/WordList_X_4", typeof(TextAsset)) as TextAsset;
		WordArrayX_4 = WordListX_4.text.Split('\n');
		WordListY_4 = Resources.Load("WordList/WordList_Y_4", typeof(TextAsset)) as TextAsset;
		WordArrayY_4 = WordListY_4.text.Split('\n');
		WordListZ_4 = Resources.Load("WordList/WordList_Z_4", typeof(TextAsset)) as TextAsset;
		WordArrayZ_4 = WordListZ_4.text.Split('\n');
		// Five-character lists, loaded and split the same way.
		WordListA_5 = Resources.Load("WordList/WordList_A_5", typeof(TextAsset)) as TextAsset;
		WordArrayA_5 = WordListA_5.text.Split('\n');
		WordListB_5 = Resources.Load("WordList/WordList_B_5", typeof(TextAsset)) as TextAsset;
		WordArrayB_5 = WordListB_5.text.Split('\n');
		WordListC_5 = Resources.Load("WordList/WordList_C_5", typeof(TextAsset)) as TextAsset;
		WordArrayC_5 = WordListC_5.text.Split('\n');
		WordListD_5 = Resources.Load("WordList/WordList_D_5", typeof(TextAsset)) as TextAsset;
		WordArrayD_5 = WordListD_5.text.Split('\n');
		WordListE_5 = Resources.Load("WordList/WordList_E_5", typeof(TextAsset)) as TextAsset;
		WordArrayE_5 = WordListE_5.text.Split('\n');
		WordListF_5 = Resources.Load("WordList/WordList_F_5", typeof(TextAsset)) as TextAsset;
		WordArrayF_5 = WordListF_5.text.Split('\n');
		WordListG_5 = Resources.Load("WordList/WordList_G_5", typeof(TextAsset)) as TextAsset;
		WordArrayG_5 = WordListG_5.text.Split('\n');
		WordListH_5 = Resources.Load("WordList/WordList_H_5", typeof(TextAsset)) as TextAsset;
		WordArrayH_5 = WordListH_5.text.Split('\n');
		WordListI_5 = Resources.Load("WordList/WordList_I_5", typeof(TextAsset)) as TextAsset;
		WordArrayI_5 = WordListI_5.text.Split('\n');
		WordListJ_5 = Resources.Load("WordList/WordList_J_5", typeof(TextAsset)) as TextAsset;
		WordArrayJ_5 = WordListJ_5.text.Split('\n');
		WordListK_5 = Resources.Load("WordList/WordList_K_5", typeof(TextAsset)) as TextAsset;
		WordArrayK_5 = WordListK_5.text.Split('\n');
		WordListL_5 = Resources.Load("WordList/WordList_L_5", typeof(TextAsset)) as TextAsset;
		WordArrayL_5 = WordListL_5.text.Split('\n');
		WordListM_5 = Resources.Load("WordList/WordList_M_5", typeof(TextAsset)) as TextAsset;
		WordArrayM_5 = WordListM_5.text.Split('\n');
		WordListN_5 = Resources.Load("WordList/WordList_N_5", typeof(TextAsset)) as TextAsset;
		WordArrayN_5 = WordListN_5.text.Split('\n');
		WordListO_5 = Resources.Load("WordList/WordList_O_5", typeof(TextAsset)) as TextAsset;
		WordArrayO_5 = WordListO_5.text.Split('\n');
		WordListP_5 = Resources.Load("WordList/WordList_P_5", typeof(TextAsset)) as TextAsset;
		WordArrayP_5 = WordListP_5.text.Split('\n');
		WordListQ_5 = Resources.Load("WordList/WordList_Q_5", typeof(TextAsset)) as TextAsset;
		WordArrayQ_5 = WordListQ_5.text.Split('\n');
		WordListR_5 = Resources.Load("WordList/WordList_R_5", typeof(TextAsset)) as TextAsset;
		WordArrayR_5 = WordListR_5.text.Split('\n');
		WordListS_5 = Resources.Load("WordList/WordList_S_5", typeof(TextAsset)) as TextAsset;
		WordArrayS_5 = WordListS_5.text.Split('\n');
		WordListT_5 = Resources.Load("WordList/WordList_T_5", typeof(TextAsset)) as TextAsset;
		WordArrayT_5 = WordListT_5.text.Split('\n');
		WordListU_5 = Resources.Load("WordList/WordList_U_5", typeof(TextAsset)) as TextAsset;
		WordArrayU_5 = WordListU_5.text.Split('\n');
		WordListV_5 = Resources.Load("WordList/WordList_V_5", typeof(TextAsset)) as TextAsset;
		WordArrayV_5 = WordListV_5.text.Split('\n');
		WordListW_5 = Resources.Load("WordList/WordList_W_5", typeof(TextAsset)) as TextAsset;
		WordArrayW_5 = WordListW_5.text.Split('\n');
		WordListX_5 = Resources.Load("WordList/WordList_X_5", typeof(TextAsset)) as TextAsset;
		WordArrayX_5 = WordListX_5.text.Split('\n');
		WordListY_5 = Resources.Load("WordList/WordList_Y_5", typeof(TextAsset)) as TextAsset;
		WordArrayY_5 = WordListY_5.text.Split('\n');
		WordListZ_5 = Resources.Load("WordList/WordList_Z_5", typeof(TextAsset)) as TextAsset;
		WordArrayZ_5 = WordListZ_5.text.Split('\n');
		// Six-character lists, loaded and split the same way.
		WordListA_6 = Resources.Load("WordList/WordList_A_6", typeof(TextAsset)) as TextAsset;
		WordArrayA_6 = WordListA_6.text.Split('\n');
		WordListB_6 = Resources.Load("WordList/WordList_B_6", typeof(TextAsset)) as TextAsset;
		WordArrayB_6 = WordListB_6.text.Split('\n');
		WordListC_6 = Resources.Load("WordList/WordList_C_6", typeof(TextAsset)) as TextAsset;
		WordArrayC_6 = WordListC_6.text.Split('\n');
		WordListD_6 = Resources.Load("WordList/WordList_D_6", typeof(TextAsset)) as TextAsset;
		WordArrayD_6 = WordListD_6.text.Split('\n');
		WordListE_6 = Resources.Load("WordList/WordList_E_6", typeof(TextAsset)) as TextAsset;
		WordArrayE_6 = WordListE_6.text.Split('\n');
		WordListF_6 = Resources.Load("WordList/WordList_F_6", typeof(TextAsset)) as TextAsset;
		WordArrayF_6 = WordListF_6.text.Split('\n');
		WordListG_6 = Resources.Load("WordList/WordList_G_6", typeof(TextAsset)) as TextAsset;
		WordArrayG_6 = WordListG_6.text.Split('\n');
		WordListH_6 = Resources.Load("WordList/WordList_H_6", typeof(TextAsset)) as TextAsset;
		WordArrayH_6 = WordListH_6.text.Split('\n');
		WordListI_6 = Resources.Load("WordList/WordList_I_6", typeof(TextAsset)) as TextAsset;
		WordArrayI_6 = WordListI_6.text.Split('\n');
		WordListJ_6 = Resources.Load("WordList/WordList_J_6", typeof(TextAsset)) as TextAsset;
		WordArrayJ_6 = WordListJ_6.text.Split('\n');
		WordListK_6 = Resources.Load("WordList/WordList_K_6", typeof(TextAsset)) as TextAsset;
		WordArrayK_6 = WordListK_6.text.Split('\n');
		WordListL_6 = Resources.Load("WordList/WordList_L_6", typeof(TextAsset)) as TextAsset;
		WordArrayL_6 = WordListL_6.text.Split('\n');
		WordListM_6 = Resources.Load("WordList/WordList_M_6", typeof(TextAsset)) as TextAsset;
		WordArrayM_6 = WordListM_6.text.Split('\n');
		WordListN_6 = Resources.Load("WordList/WordList_N_6", typeof(TextAsset)) as TextAsset;
		WordArrayN_6 = WordListN_6.text.Split('\n');
		WordListO_6 = Resources.Load("WordList/WordList_O_6", typeof(TextAsset)) as TextAsset;
		WordArrayO_6 = WordListO_6.text.Split('\n');
		WordListP_6 = Resources.Load("WordList/WordList_P_6", typeof(TextAsset)) as TextAsset;
		WordArrayP_6 = WordListP_6.text.Split('\n');
		WordListQ_6 = Resources.Load("WordList/WordList_Q_6", typeof(TextAsset)) as TextAsset;
		WordArrayQ_6 = WordListQ_6.text.Split('\n');
		WordListR_6 = Resources.Load("WordList/WordList_R_6", typeof(TextAsset)) as TextAsset;
		WordArrayR_6 = WordListR_6.text.Split('\n');
		WordListS_6 = Resources.Load("WordList/WordList_S_6", typeof(TextAsset)) as TextAsset;
		WordArrayS_6 = WordListS_6.text.Split('\n');
		WordListT_6 = Resources.Load("WordList/WordList_T_6", typeof(TextAsset)) as TextAsset;
		WordArrayT_6 = WordListT_6.text.Split('\n');
		WordListU_6 = Resources.Load("WordList/WordList_U_6", typeof(TextAsset)) as TextAsset;
		WordArrayU_6 = WordListU_6.text.Split('\n');
		WordListV_6 = Resources.Load("WordList/WordList_V_6", typeof(TextAsset)) as TextAsset;
		WordArrayV_6 = WordListV_6.text.Split('\n');
		WordListW_6 = Resources.Load("WordList/WordList_W_6", typeof(TextAsset)) as TextAsset;
		WordArrayW_6 = WordListW_6.text.Split('\n');
		WordListX_6 = Resources.Load("WordList/WordList_X_6", typeof(TextAsset)) as TextAsset;
		WordArrayX_6 = WordListX_6.text.Split('\n');
		WordListY_6 = Resources.Load("WordList/WordList_Y_6", typeof(TextAsset)) as TextAsset;
		WordArrayY_6 = WordListY_6.text.Split('\n');
		WordListZ_6 = Resources.Load("WordList/WordList_Z_6", typeof(TextAsset)) as TextAsset;
		WordArrayZ_6 = WordListZ_6.text.Split('\n');
		// Seven-character lists, the last group CheckWord can search.
		WordListA_7 = Resources.Load("WordList/WordList_A_7", typeof(TextAsset)) as TextAsset;
		WordArrayA_7 = WordListA_7.text.Split('\n');
		WordListB_7 = Resources.Load("WordList/WordList_B_7", typeof(TextAsset)) as TextAsset;
		WordArrayB_7 = WordListB_7.text.Split('\n');
		WordListC_7 = Resources.Load("WordList/WordList_C_7", typeof(TextAsset)) as TextAsset;
		WordArrayC_7 = WordListC_7.text.Split('\n');
		WordListD_7 = Resources.Load("WordList/WordList_D_7", typeof(TextAsset)) as TextAsset;
		WordArrayD_7 = WordListD_7.text.Split('\n');
		WordListE_7 = Resources.Load("WordList/WordList_E_7", typeof(TextAsset)) as TextAsset;
		WordArrayE_7 = WordListE_7.text.Split('\n');
		WordListF_7 = Resources.Load("WordList/WordList_F_7", typeof(TextAsset)) as TextAsset;
		WordArrayF_7 = WordListF_7.text.Split('\n');
		WordListG_7 = Resources.Load("WordList/WordList_G_7", typeof(TextAsset)) as TextAsset;
		WordArrayG_7 = WordListG_7.text.Split('\n');
		WordListH_7 = Resources.Load("WordList/WordList_H_7", typeof(TextAsset)) as TextAsset;
		WordArrayH_7 = WordListH_7.text.Split('\n');
		WordListI_7 = Resources.Load("WordList/WordList_I_7", typeof(TextAsset)) as TextAsset;
		WordArrayI_7 = WordListI_7.text.Split('\n');
		WordListJ_7 = Resources.Load("WordList/WordList_J_7", typeof(TextAsset)) as TextAsset;
		WordArrayJ_7 = WordListJ_7.text.Split('\n');
		WordListK_7 = Resources.Load("WordList/WordList_K_7", typeof(TextAsset)) as TextAsset;
		WordArrayK_7 = WordListK_7.text.Split('\n');
		WordListL_7 = Resources.Load("WordList/WordList_L_7", typeof(TextAsset)) as TextAsset;
		WordArrayL_7 = WordListL_7.text.Split('\n');
		WordListM_7 = Resources.Load("WordList/WordList_M_7", typeof(TextAsset)) as TextAsset;
		WordArrayM_7 = WordListM_7.text.Split('\n');
		WordListN_7 = Resources.Load("WordList/WordList_N_7", typeof(TextAsset)) as TextAsset;
		WordArrayN_7 = WordListN_7.text.Split('\n');
		WordListO_7 = Resources.Load("WordList/WordList_O_7", typeof(TextAsset)) as TextAsset;
		WordArrayO_7 = WordListO_7.text.Split('\n');
		WordListP_7 = Resources.Load("WordList/WordList_P_7", typeof(TextAsset)) as TextAsset;
		WordArrayP_7 = WordListP_7.text.Split('\n');
		WordListQ_7 = Resources.Load("WordList/WordList_Q_7", typeof(TextAsset)) as TextAsset;
		WordArrayQ_7 = WordListQ_7.text.Split('\n');
		WordListR_7 = Resources.Load("WordList/WordList_R_7", typeof(TextAsset)) as TextAsset;
		WordArrayR_7 = WordListR_7.text.Split('\n');
		WordListS_7 = Resources.Load("WordList/WordList_S_7", typeof(TextAsset)) as TextAsset;
		WordArrayS_7 = WordListS_7.text.Split('\n');
		WordListT_7 = Resources.Load("WordList/WordList_T_7", typeof(TextAsset)) as TextAsset;
		WordArrayT_7 = WordListT_7.text.Split('\n');
		WordListU_7 = Resources.Load("WordList/WordList_U_7", typeof(TextAsset)) as TextAsset;
		WordArrayU_7 = WordListU_7.text.Split('\n');
		WordListV_7 = Resources.Load("WordList/WordList_V_7", typeof(TextAsset)) as TextAsset;
		WordArrayV_7 = WordListV_7.text.Split('\n');
		WordListW_7 = Resources.Load("WordList/WordList_W_7", typeof(TextAsset)) as TextAsset;
		WordArrayW_7 = WordListW_7.text.Split('\n');
		WordListX_7 = Resources.Load("WordList/WordList_X_7", typeof(TextAsset)) as TextAsset;
		WordArrayX_7 = WordListX_7.text.Split('\n');
		WordListY_7 = Resources.Load("WordList/WordList_Y_7", typeof(TextAsset)) as TextAsset;
		WordArrayY_7 = WordListY_7.text.Split('\n');
		WordListZ_7 = Resources.Load("WordList/WordList_Z_7", typeof(TextAsset)) as TextAsset;
		WordArrayZ_7 = WordListZ_7.text.Split('\n');
		
		
		// The picker lists come from differently named resources in the same folder and are split
		// the same way, so an empty final entry left by a trailing newline is one of the lines a
		// picker can choose.
		WordListAna = Resources.Load("WordList/Words_Ana", typeof(TextAsset)) as TextAsset;
		WordArrayAna = WordListAna.text.Split('\n');
		WordListChest = Resources.Load("WordList/Words_Chest", typeof(TextAsset)) as TextAsset;
		WordArrayChest = WordListChest.text.Split('\n');
		WordListTrap = Resources.Load("WordList/Words_Trap", typeof(TextAsset)) as TextAsset;
		WordArrayTrap = WordListTrap.text.Split('\n');
		
		// Reached only when all 133 loads and splits succeed, since any failure above throws
		// before this log runs.
		Debug.Log ("WORD LIST COMPLETE\n");
	}
	
	/// <summary>
	/// Has no body, but calling it still forces the static constructor to run if it has not run
	/// yet. A caller can use this to choose when the loading cost is paid, instead of paying it on
	/// the first word check.
	/// </summary>
	public static void SetupLibrary() {
	}
	
	

	/// <summary>
	/// Holds the index found by the last lookup in CheckWord, or -1. Every branch of the switch
	/// assigns it before it is read, so a value left over from an earlier call never decides a
	/// result.
	/// </summary>
	static int iWordExists = -1;
	/// <summary>
	/// Returns true only when the lowered word is found in the array chosen by its first character
	/// and its length, and it reports each found word before returning. s must not be null, because
	/// its Length is read first.
	/// </summary>
	public static bool CheckWord(string s){
		// Rejects words shorter than three characters before any key is built, so a two-letter
		// input never reaches the switch and is logged as too short rather than as bad data.
		if(s.Length < 3){
			Debug.Log (s + " is not long enough!\n");
			return false;
		}
		// Lowering happens before the key is built and before the search, so mixed-case input such
		// as Cat matches the same entry as cat. For this reason the arrays must hold lowercase
		// lines to produce any match.
		s = s.ToLower();
		// Starting from string.Empty makes each + a string concatenation, appending the character
		// and then the length as decimal digits. Without it, s[0] + s.Length would add the
		// character code to the integer, so 'c' + 3 would give the int 102. Example: cat gives the
		// key c3, while an eight-letter word such as elephant gives e8, which has no case.
		switch(string.Empty + s[0] + s.Length){
		// Each case runs a linear Array.IndexOf over one array, using ordinal, case-sensitive
		// string equality, and returns the first matching index or -1. Duplicate lines in a list
		// do no harm, since the result only matters as zero-or-more versus -1.
		case "a3": iWordExists = (System.Array.IndexOf(WordArrayA_3,s)); break;
		case "b3": iWordExists = (System.Array.IndexOf(WordArrayB_3,s)); break;
		case "c3": iWordExists = (System.Array.IndexOf(WordArrayC_3,s)); break;
		case "d3": iWordExists = (System.Array.IndexOf(WordArrayD_3,s)); break;
		case "e3": iWordExists = (System.Array.IndexOf(WordArrayE_3,s)); break;
		case "f3": iWordExists = (System.Array.IndexOf(WordArrayF_3,s)); break;
		case "g3": iWordExists = (System.Array.IndexOf(WordArrayG_3,s)); break;
		case "h3": iWordExists = (System.Array.IndexOf(WordArrayH_3,s)); break;
		case "i3": iWordExists = (System.Array.IndexOf(WordArrayI_3,s)); break;
		case "j3": iWordExists = (System.Array.IndexOf(WordArrayJ_3,s)); break;
		case "k3": iWordExists = (System.Array.IndexOf(WordArrayK_3,s)); break;
		case "l3": iWordExists = (System.Array.IndexOf(WordArrayL_3,s)); break;
		case "m3": iWordExists = (System.Array.IndexOf(WordArrayM_3,s)); break;
		case "n3": iWordExists = (System.Array.IndexOf(WordArrayN_3,s)); break;
		case "o3": iWordExists = (System.Array.IndexOf(WordArrayO_3,s)); break;
		case "p3": iWordExists = (System.Array.IndexOf(WordArrayP_3,s)); break;
		case "&3": iWordExists = (System.Array.IndexOf(WordArrayQ_3,s)); break;
		case "r3": iWordExists = (System.Array.IndexOf(WordArrayR_3,s)); break;
		case "s3": iWordExists = (System.Array.IndexOf(WordArrayS_3,s)); break;
		case "t3": iWordExists = (System.Array.IndexOf(WordArrayT_3,s)); break;
		case "u3": iWordExists = (System.Array.IndexOf(WordArrayU_3,s)); break;
		case "v3": iWordExists = (System.Array.IndexOf(WordArrayV_3,s)); break;
		case "w3": iWordExists = (System.Array.IndexOf(WordArrayW_3,s)); break;
		case "x3": iWordExists = (System.Array.IndexOf(WordArrayX_3,s)); break;
		case "y3": iWordExists = (System.Array.IndexOf(WordArrayY_3,s)); break;
		case "z3": iWordExists = (System.Array.IndexOf(WordArrayZ_3,s)); break;
		// Four-character words: for example, word gives the key w4 and searches WordArrayW_4.
		case "a4": iWordExists = (System.Array.IndexOf(WordArrayA_4,s)); break;
		case "b4": iWordExists = (System.Array.IndexOf(WordArrayB_4,s)); break;
		case "c4": iWordExists = (System.Array.IndexOf(WordArrayC_4,s)); break;
		case "d4": iWordExists = (System.Array.IndexOf(WordArrayD_4,s)); break;
		case "e4": iWordExists = (System.Array.IndexOf(WordArrayE_4,s)); break;
		case "f4": iWordExists = (System.Array.IndexOf(WordArrayF_4,s)); break;
		case "g4": iWordExists = (System.Array.IndexOf(WordArrayG_4,s)); break;
		case "h4": iWordExists = (System.Array.IndexOf(WordArrayH_4,s)); break;
		case "i4": iWordExists = (System.Array.IndexOf(WordArrayI_4,s)); break;
		case "j4": iWordExists = (System.Array.IndexOf(WordArrayJ_4,s)); break;
		case "k4": iWordExists = (System.Array.IndexOf(WordArrayK_4,s)); break;
		case "l4": iWordExists = (System.Array.IndexOf(WordArrayL_4,s)); break;
		case "m4": iWordExists = (System.Array.IndexOf(WordArrayM_4,s)); break;
		case "n4": iWordExists = (System.Array.IndexOf(WordArrayN_4,s)); break;
		case "o4": iWordExists = (System.Array.IndexOf(WordArrayO_4,s)); break;
		case "p4": iWordExists = (System.Array.IndexOf(WordArrayP_4,s)); break;
		case "&4": iWordExists = (System.Array.IndexOf(WordArrayQ_4,s)); break;
		case "r4": iWordExists = (System.Array.IndexOf(WordArrayR_4,s)); break;
		case "s4": iWordExists = (System.Array.IndexOf(WordArrayS_4,s)); break;
		case "t4": iWordExists = (System.Array.IndexOf(WordArrayT_4,s)); break;
		case "u4": iWordExists = (System.Array.IndexOf(WordArrayU_4,s)); break;
		case "v4": iWordExists = (System.Array.IndexOf(WordArrayV_4,s)); break;
		case "w4": iWordExists = (System.Array.IndexOf(WordArrayW_4,s)); break;
		case "x4": iWordExists = (System.Array.IndexOf(WordArrayX_4,s)); break;
		case "y4": iWordExists = (System.Array.IndexOf(WordArrayY_4,s)); break;
		case "z4": iWordExists = (System.Array.IndexOf(WordArrayZ_4,s)); break;
		// Five-character words. The key depends only on the first character and the length, so the
		// list chosen for a word never depends on its other letters.
		case "a5": iWordExists = (System.Array.IndexOf(WordArrayA_5,s)); break;
		case "b5": iWordExists = (System.Array.IndexOf(WordArrayB_5,s)); break;
		case "c5": iWordExists = (System.Array.IndexOf(WordArrayC_5,s)); break;
		case "d5": iWordExists = (System.Array.IndexOf(WordArrayD_5,s)); break;
		case "e5": iWordExists = (System.Array.IndexOf(WordArrayE_5,s)); break;
		case "f5": iWordExists = (System.Array.IndexOf(WordArrayF_5,s)); break;
		case "g5": iWordExists = (System.Array.IndexOf(WordArrayG_5,s)); break;
		case "h5": iWordExists = (System.Array.IndexOf(WordArrayH_5,s)); break;
		case "i5": iWordExists = (System.Array.IndexOf(WordArrayI_5,s)); break;
		case "j5": iWordExists = (System.Array.IndexOf(WordArrayJ_5,s)); break;
		case "k5": iWordExists = (System.Array.IndexOf(WordArrayK_5,s)); break;
		case "l5": iWordExists = (System.Array.IndexOf(WordArrayL_5,s)); break;
		case "m5": iWordExists = (System.Array.IndexOf(WordArrayM_5,s)); break;
		case "n5": iWordExists = (System.Array.IndexOf(WordArrayN_5,s)); break;
		case "o5": iWordExists = (System.Array.IndexOf(WordArrayO_5,s)); break;
		case "p5": iWordExists = (System.Array.IndexOf(WordArrayP_5,s)); break;
		case "&5": iWordExists = (System.Array.IndexOf(WordArrayQ_5,s)); break;
		case "r5": iWordExists = (System.Array.IndexOf(WordArrayR_5,s)); break;
		case "s5": iWordExists = (System.Array.IndexOf(WordArrayS_5,s)); break;
		case "t5": iWordExists = (System.Array.IndexOf(WordArrayT_5,s)); break;
		case "u5": iWordExists = (System.Array.IndexOf(WordArrayU_5,s)); break;
		case "v5": iWordExists = (System.Array.IndexOf(WordArrayV_5,s)); break;
		case "w5": iWordExists = (System.Array.IndexOf(WordArrayW_5,s)); break;
		case "x5": iWordExists = (System.Array.IndexOf(WordArrayX_5,s)); break;
		case "y5": iWordExists = (System.Array.IndexOf(WordArrayY_5,s)); break;
		case "z5": iWordExists = (System.Array.IndexOf(WordArrayZ_5,s)); break;
		// Six-character words: for example, planet gives the key p6.
		case "a6": iWordExists = (System.Array.IndexOf(WordArrayA_6,s)); break;
		case "b6": iWordExists = (System.Array.IndexOf(WordArrayB_6,s)); break;
		case "c6": iWordExists = (System.Array.IndexOf(WordArrayC_6,s)); break;
		case "d6": iWordExists = (System.Array.IndexOf(WordArrayD_6,s)); break;
		case "e6": iWordExists = (System.Array.IndexOf(WordArrayE_6,s)); break;
		case "f6": iWordExists = (System.Array.IndexOf(WordArrayF_6,s)); break;
		case "g6": iWordExists = (System.Array.IndexOf(WordArrayG_6,s)); break;
		case "h6": iWordExists = (System.Array.IndexOf(WordArrayH_6,s)); break;
		case "i6": iWordExists = (System.Array.IndexOf(WordArrayI_6,s)); break;
		case "j6": iWordExists = (System.Array.IndexOf(WordArrayJ_6,s)); break;
		case "k6": iWordExists = (System.Array.IndexOf(WordArrayK_6,s)); break;
		case "l6": iWordExists = (System.Array.IndexOf(WordArrayL_6,s)); break;
		case "m6": iWordExists = (System.Array.IndexOf(WordArrayM_6,s)); break;
		case "n6": iWordExists = (System.Array.IndexOf(WordArrayN_6,s)); break;
		case "o6": iWordExists = (System.Array.IndexOf(WordArrayO_6,s)); break;
		case "p6": iWordExists = (System.Array.IndexOf(WordArrayP_6,s)); break;
		case "&6": iWordExists = (System.Array.IndexOf(WordArrayQ_6,s)); break;
		case "r6": iWordExists = (System.Array.IndexOf(WordArrayR_6,s)); break;
		case "s6": iWordExists = (System.Array.IndexOf(WordArrayS_6,s)); break;
		case "t6": iWordExists = (System.Array.IndexOf(WordArrayT_6,s)); break;
		case "u6": iWordExists = (System.Array.IndexOf(WordArrayU_6,s)); break;
		case "v6": iWordExists = (System.Array.IndexOf(WordArrayV_6,s)); break;
		case "w6": iWordExists = (System.Array.IndexOf(WordArrayW_6,s)); break;
		case "x6": iWordExists = (System.Array.IndexOf(WordArrayX_6,s)); break;
		case "y6": iWordExists = (System.Array.IndexOf(WordArrayY_6,s)); break;
		case "z6": iWordExists = (System.Array.IndexOf(WordArrayZ_6,s)); break;
		// Seven-character words. This is the last length with cases, so any longer input reaches
		// the default branch.
		case "a7": iWordExists = (System.Array.IndexOf(WordArrayA_7,s)); break;
		case "b7": iWordExists = (System.Array.IndexOf(WordArrayB_7,s)); break;
		case "c7": iWordExists = (System.Array.IndexOf(WordArrayC_7,s)); break;
		case "d7": iWordExists = (System.Array.IndexOf(WordArrayD_7,s)); break;
		case "e7": iWordExists = (System.Array.IndexOf(WordArrayE_7,s)); break;
		case "f7": iWordExists = (System.Array.IndexOf(WordArrayF_7,s)); break;
		case "g7": iWordExists = (System.Array.IndexOf(WordArrayG_7,s)); break;
		case "h7": iWordExists = (System.Array.IndexOf(WordArrayH_7,s)); break;
		case "i7": iWordExists = (System.Array.IndexOf(WordArrayI_7,s)); break;
		case "j7": iWordExists = (System.Array.IndexOf(WordArrayJ_7,s)); break;
		case "k7": iWordExists = (System.Array.IndexOf(WordArrayK_7,s)); break;
		case "l7": iWordExists = (System.Array.IndexOf(WordArrayL_7,s)); break;
		case "m7": iWordExists = (System.Array.IndexOf(WordArrayM_7,s)); break;
		case "n7": iWordExists = (System.Array.IndexOf(WordArrayN_7,s)); break;
		case "o7": iWordExists = (System.Array.IndexOf(WordArrayO_7,s)); break;
		case "p7": iWordExists = (System.Array.IndexOf(WordArrayP_7,s)); break;
		case "&7": iWordExists = (System.Array.IndexOf(WordArrayQ_7,s)); break;
		case "r7": iWordExists = (System.Array.IndexOf(WordArrayR_7,s)); break;
		case "s7": iWordExists = (System.Array.IndexOf(WordArrayS_7,s)); break;
		case "t7": iWordExists = (System.Array.IndexOf(WordArrayT_7,s)); break;
		case "u7": iWordExists = (System.Array.IndexOf(WordArrayU_7,s)); break;
		case "v7": iWordExists = (System.Array.IndexOf(WordArrayV_7,s)); break;
		case "w7": iWordExists = (System.Array.IndexOf(WordArrayW_7,s)); break;
		case "x7": iWordExists = (System.Array.IndexOf(WordArrayX_7,s)); break;
		case "y7": iWordExists = (System.Array.IndexOf(WordArrayY_7,s)); break;
		case "z7": iWordExists = (System.Array.IndexOf(WordArrayZ_7,s)); break;
		// Catches every key with no case, including words longer than seven characters and words
		// whose first character is a digit or punctuation. Setting -1 here makes the check below
		// fail, and the log shows the lowered word.
		default: iWordExists = -1; Debug.Log ("Bad String Data Received : " + s); break;
		}
		// IndexOf returns -1 when nothing matches, so any index of zero or more means the word is
		// in its list.
		if(iWordExists >= 0){
			// Both calls receive the lowered word and run before true is returned. If either call
			// throws, CheckWord does not return true.
			MiscValues.NewWordCreated(s);
			SaveData.WordCreated(s);
			return true;
		}
		// Reached both for a word missing from its list and for the default branch; in neither
		// case is anything reported.
		return false;
	}
	
	/// <summary>
	/// Returns nine strings. The first seven are the first seven characters of a random line, in
	/// shuffled order, each as a lowercase one-character string. These are followed by the same
	/// seven characters unshuffled with their case kept, then everything from the ninth character
	/// on. Example: the line abcdefg:xyz could give c, f, a, g, b, e, d, then abcdefg, then xyz;
	/// the character at index 7 is skipped.
	/// </summary>
	public static List<string> GetAnagram(){
		// Unity's integer Random.Range excludes its upper bound, so the index runs from 0 to the
		// last entry and every line is equally likely. GetLength(0) equals Length for this
		// one-dimensional array. The chosen line must be at least eight characters long, or the
		// indexing and Substring calls below throw.
		string s = WordArrayAna[Random.Range(0, WordArrayAna.GetLength(0))];
		Debug.Log("LastStand Word is : " + s + "\n");
		
		// Copies the first seven characters one by one into a list that the shuffle below empties.
		// Characters past index 6 are not among the shuffled letters.
		List<char> c = new List<char>();
		c.Add(s[0]);
		c.Add(s[1]);
		c.Add(s[2]);
		c.Add(s[3]);
		c.Add(s[4]);
		c.Add(s[5]);
		c.Add(s[6]);
		
		List<string> a = new List<string>();
		
		// Each pass removes one uniformly chosen remaining character and appends it to a. After
		// seven passes c is empty and a holds a uniform random permutation of the seven
		// characters. Example: with c holding x, y, z, picking index 1, then 0, then 0 gives y, x,
		// z.
		while(c.Count > 0){
			int iChar = Random.Range(0, c.Count);
			// Only the shuffled letters are lowered; the unshuffled copy added after the loop
			// keeps the line's original case.
			a.Add(c[iChar].ToString().ToLower());
			c.RemoveAt(iChar);
			
		}
		// Entry 7 of the returned list holds the same seven characters that were shuffled, in
		// their original order.
		a.Add(s.Substring(0,7));
		// Substring(8) skips the character at index 7 and returns the rest of the line. For a line
		// of exactly eight characters it returns an empty string, and a shorter line throws
		// ArgumentOutOfRangeException.
		a.Add(s.Substring(8));
		return a;
	}
	
	/// <summary>
	/// Returns six strings from a random line of the chest list. The first five are its first five
	/// characters as one-character strings, in order and with case kept; the sixth is the text from
	/// index 6 to the end. Example: the line abcde-12 gives a, b, c, d, e and 12, and the character
	/// at index 5 is skipped.
	/// </summary>
	public static List<string> GetChestWord(){
		// Uses the same uniform pick as GetAnagram. The line must be at least six characters long:
		// Substring(6) accepts a start equal to the length and returns an empty string, but it
		// throws for a start past the end.
		string s = WordArrayChest[Random.Range(0, WordArrayChest.GetLength(0))];
		List<string> a = new List<string>();
		// Adding string.Empty turns each char into a one-character string; unlike GetAnagram, no
		// lowering is applied here.
		a.Add(s[0] + string.Empty);
		a.Add(s[1] + string.Empty);
		a.Add(s[2] + string.Empty);
		a.Add(s[3] + string.Empty);
		a.Add(s[4] + string.Empty);
		// Everything after index 5 becomes the sixth entry as one unchanged string.
		a.Add(s.Substring(6));
		return a;
	}
	
	/// <summary>
	/// Returns the first four characters of a random line of the trap list, each as a one-character
	/// string in order with case kept, and ignores the rest of the line. Example: the line abcdef
	/// gives a, b, c and d.
	/// </summary>
	public static List<string> GetTrapWord(){
		// Uses the same uniform pick as above. A chosen line shorter than four characters makes
		// the indexing below throw IndexOutOfRangeException.
		string s = WordArrayTrap[Random.Range(0, WordArrayTrap.GetLength(0))];
		List<string> a = new List<string>();
		a.Add(s[0] + string.Empty);
		a.Add(s[1] + string.Empty);
		a.Add(s[2] + string.Empty);
		a.Add(s[3] + string.Empty);
		// The list holds exactly four entries, with no separator or tail field taken from the
		// line.
		return a;
	}
}
