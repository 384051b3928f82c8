/*
 * Picks which subset of compensators to switch on across three phases. The constructor precomputes
 * the summed Phase1, Phase2 and Phase3 values for every subset, each encoded as a bitmask index.
 * GetBestInd scores each subset against the per-phase difference between Q and pQ. SetCompensators
 * then writes the winning bitmask back into each compensator's used flag. The sums are stored as
 * copies of float values at construction, so later changes to a compensator's Phase values do not
 * affect combi.
 */
using System;

namespace QCompensation
{
  public class Combinator : Comb
  {
    /// <summary>
    /// Held by reference, so SetCompensators changes the used flag on the same objects the caller
    /// passed in.
    /// </summary>
    public Compensator[] comp;
    /// <summary>
    /// Indexed by bitmask: bit k of the index means comp[k] is included, so combi[5] holds the sums
    /// of comp[0] and comp[2].
    /// </summary>
    private Combinator.CompS[] combi;

    public Combinator(Compensator[] comp)
    {
      // One entry per subset, including the empty subset at index 0 whose sums are all zero; three
      // compensators give 8 entries.
      int combinationCount = (int) Math.Pow(2.0, comp.Length);
      this.comp = comp;
      this.combi = new Combinator.CompS[combinationCount];
      for (int index = 0; index < combinationCount; ++index)
      {
        float sumPhase1 = 0.0f;
        float sumPhase2 = 0.0f;
        float sumPhase3 = 0.0f;
        // Each test below reads comp[k] only when bit k is set, and that happens only for indexes
        // below 2^Length, so a shorter array is never indexed past its end.
        if ((index & 1) > 0)
        {
          sumPhase1 += comp[0].Phase1;
          sumPhase2 += comp[0].Phase2;
          sumPhase3 += comp[0].Phase3;
        }
        if ((index & 2) > 0)
        {
          sumPhase1 += comp[1].Phase1;
          sumPhase2 += comp[1].Phase2;
          sumPhase3 += comp[1].Phase3;
        }
        if ((index & 4) > 0)
        {
          sumPhase1 += comp[2].Phase1;
          sumPhase2 += comp[2].Phase2;
          sumPhase3 += comp[2].Phase3;
        }
        if ((index & 8) > 0)
        {
          sumPhase1 += comp[3].Phase1;
          sumPhase2 += comp[3].Phase2;
          sumPhase3 += comp[3].Phase3;
        }
        if ((index & 16) > 0)
        {
          sumPhase1 += comp[4].Phase1;
          sumPhase2 += comp[4].Phase2;
          sumPhase3 += comp[4].Phase3;
        }
        if ((index & 32) > 0)
        {
          sumPhase1 += comp[5].Phase1;
          sumPhase2 += comp[5].Phase2;
          sumPhase3 += comp[5].Phase3;
        }
        if ((index & 64) > 0)
        {
          sumPhase1 += comp[6].Phase1;
          sumPhase2 += comp[6].Phase2;
          sumPhase3 += comp[6].Phase3;
        }
        if ((index & 128) > 0)
        {
          sumPhase1 += comp[7].Phase1;
          sumPhase2 += comp[7].Phase2;
          sumPhase3 += comp[7].Phase3;
        }
        if ((index & 256) > 0)
        {
          sumPhase1 += comp[8].Phase1;
          sumPhase2 += comp[8].Phase2;
          sumPhase3 += comp[8].Phase3;
        }
        if ((index & 512) > 0)
        {
          sumPhase1 += comp[9].Phase1;
          sumPhase2 += comp[9].Phase2;
          sumPhase3 += comp[9].Phase3;
        }
        if ((index & 1024) > 0)
        {
          sumPhase1 += comp[10].Phase1;
          sumPhase2 += comp[10].Phase2;
          sumPhase3 += comp[10].Phase3;
        }
        if ((index & 2048) > 0)
        {
          sumPhase1 += comp[11].Phase1;
          sumPhase2 += comp[11].Phase2;
          sumPhase3 += comp[11].Phase3;
        }
        if ((index & 4096) > 0)
        {
          sumPhase1 += comp[12].Phase1;
          sumPhase2 += comp[12].Phase2;
          sumPhase3 += comp[12].Phase3;
        }
        if ((index & 8192) > 0)
        {
          sumPhase1 += comp[13].Phase1;
          sumPhase2 += comp[13].Phase2;
          sumPhase3 += comp[13].Phase3;
        }
        if ((index & 16384) > 0)
        {
          sumPhase1 += comp[14].Phase1;
          sumPhase2 += comp[14].Phase2;
          sumPhase3 += comp[14].Phase3;
        }
        if ((index & 32768) > 0)
        {
          sumPhase1 += comp[15].Phase1;
          sumPhase2 += comp[15].Phase2;
          sumPhase3 += comp[15].Phase3;
        }
        if ((index & 65536) > 0)
        {
          sumPhase1 += comp[16].Phase1;
          sumPhase2 += comp[16].Phase2;
          sumPhase3 += comp[16].Phase3;
        }
        if ((index & 131072) > 0)
        {
          sumPhase1 += comp[17].Phase1;
          sumPhase2 += comp[17].Phase2;
          sumPhase3 += comp[17].Phase3;
        }
        this.combi[index] = new Combinator.CompS(sumPhase1, sumPhase2, sumPhase3);
      }
    }

    /// <summary>
    /// Returns an index into combi, which is also the bitmask of compensators to use.
    /// </summary>
    public override int GetBestInd(
      float Q1,
      float Q2,
      float Q3,
      float pQ1,
      float pQ2,
      float pQ3)
    {
      float overcompensation = 0.0f;
      float bestTotalResidual = float.MaxValue;
      // float.MinValue is the most negative finite float, so the first combination replaces it
      // unless its overcompensation is exactly that value.
      float bestOvercompensation = float.MinValue;
      int bestInd = 0;
      int index = 0;
      // Q minus pQ for each phase; adding a combination's sums gives the residual left after
      // switching that subset on.
      float baseResidual1 = Q1 - pQ1;
      float baseResidual2 = Q2 - pQ2;
      float baseResidual3 = Q3 - pQ3;
      foreach (Combinator.CompS compS in this.combi)
      {
        float residual1 = baseResidual1 + compS.Phase1;
        float residual2 = baseResidual2 + compS.Phase2;
        float residual3 = baseResidual3 + compS.Phase3;
        // overcompensation sums only the negative residuals, so it is zero or less. For
        // example, residuals (2, -1, 3) give -1.
        overcompensation = residual1 < 0.0 ? residual1 : 0.0f;
        if (residual2 < 0.0)
          overcompensation += residual2;
        if (residual3 < 0.0)
          overcompensation += residual3;
        // A smaller shortfall below zero always wins. Among equal shortfalls, the smallest summed
        // residual wins, and the strict comparison keeps the earlier index on a further tie. For
        // example, residuals (1, 0, 2) and (0.5, 0, 0.5) both score 0, so the second wins with a
        // total of 1 against 3.
        if (overcompensation == bestOvercompensation)
        {
          float totalResidual = residual1 + residual2 + residual3;
          if (totalResidual < bestTotalResidual)
          {
            bestTotalResidual = totalResidual;
            bestInd = index;
          }
        }
        else if (overcompensation > bestOvercompensation)
        {
          bestOvercompensation = overcompensation;
          bestTotalResidual = residual1 + residual2 + residual3;
          bestInd = index;
        }
        ++index;
      }
      return bestInd;
    }

    public void SetCompensators(float Q1, float Q2, float Q3, float pQ1, float pQ2, float pQ3)
    {
      int bestInd = this.GetBestInd(Q1, Q2, Q3, pQ1, pQ2, pQ3);
      int length = this.comp.Length;
      // Bit k of the winning index sets comp[k].used, so a result of 0 leaves every compensator
      // unused.
      for (int index = 0; index < length; ++index)
        this.comp[index].used = (bestInd & 1 << index) > 0;
    }

    /// <summary>
    /// Summed phase contributions of one subset of compensators, filled once in the Combinator
    /// constructor.
    /// </summary>
    public class CompS
    {
      public float Phase1;
      public float Phase2;
      public float Phase3;

      public CompS(float Phase1, float Phase2, float Phase3)
      {
        this.Phase1 = Phase1;
        this.Phase2 = Phase2;
        this.Phase3 = Phase3;
      }
    }
  }
}
