using System;

namespace QCompensation
{
  public class Combinator : Comb
  {
    public Compensator[] comp;
    private Combinator.CompS[] combi;

    public Combinator(Compensator[] comp)
    {
      // One entry per on/off combination, so an empty array gives a single all-zero entry.
      int num1 = (int) Math.Pow(2.0, (double) comp.Length);
      this.comp = comp;
      this.combi = new Combinator.CompS[num1];
      // Bit k of the index selects comp[k]. For example, index 5 (binary 101) sums comp[0] and
      // comp[2]. Index stays below 2^Length, so no bit points past the array.
      for (int index = 0; index < num1; ++index)
      {
        float num2 = 0.0f;
        float num3 = 0.0f;
        float num4 = 0.0f;
        if ((index & 1) > 0)
        {
          num2 += comp[0].Phase1;
          num3 += comp[0].Phase2;
          num4 += comp[0].Phase3;
        }
        if ((index & 2) > 0)
        {
          num2 += comp[1].Phase1;
          num3 += comp[1].Phase2;
          num4 += comp[1].Phase3;
        }
        if ((index & 4) > 0)
        {
          num2 += comp[2].Phase1;
          num3 += comp[2].Phase2;
          num4 += comp[2].Phase3;
        }
        if ((index & 8) > 0)
        {
          num2 += comp[3].Phase1;
          num3 += comp[3].Phase2;
          num4 += comp[3].Phase3;
        }
        if ((index & 16) > 0)
        {
          num2 += comp[4].Phase1;
          num3 += comp[4].Phase2;
          num4 += comp[4].Phase3;
        }
        if ((index & 32) > 0)
        {
          num2 += comp[5].Phase1;
          num3 += comp[5].Phase2;
          num4 += comp[5].Phase3;
        }
        if ((index & 64) > 0)
        {
          num2 += comp[6].Phase1;
          num3 += comp[6].Phase2;
          num4 += comp[6].Phase3;
        }
        if ((index & 128) > 0)
        {
          num2 += comp[7].Phase1;
          num3 += comp[7].Phase2;
          num4 += comp[7].Phase3;
        }
        if ((index & 256) > 0)
        {
          num2 += comp[8].Phase1;
          num3 += comp[8].Phase2;
          num4 += comp[8].Phase3;
        }
        if ((index & 512) > 0)
        {
          num2 += comp[9].Phase1;
          num3 += comp[9].Phase2;
          num4 += comp[9].Phase3;
        }
        if ((index & 1024) > 0)
        {
          num2 += comp[10].Phase1;
          num3 += comp[10].Phase2;
          num4 += comp[10].Phase3;
        }
        if ((index & 2048) > 0)
        {
          num2 += comp[11].Phase1;
          num3 += comp[11].Phase2;
          num4 += comp[11].Phase3;
        }
        if ((index & 4096) > 0)
        {
          num2 += comp[12].Phase1;
          num3 += comp[12].Phase2;
          num4 += comp[12].Phase3;
        }
        if ((index & 8192) > 0)
        {
          num2 += comp[13].Phase1;
          num3 += comp[13].Phase2;
          num4 += comp[13].Phase3;
        }
        if ((index & 16384) > 0)
        {
          num2 += comp[14].Phase1;
          num3 += comp[14].Phase2;
          num4 += comp[14].Phase3;
        }
        if ((index & 32768) > 0)
        {
          num2 += comp[15].Phase1;
          num3 += comp[15].Phase2;
          num4 += comp[15].Phase3;
        }
        if ((index & 65536) > 0)
        {
          num2 += comp[16].Phase1;
          num3 += comp[16].Phase2;
          num4 += comp[16].Phase3;
        }
        if ((index & 131072) > 0)
        {
          num2 += comp[17].Phase1;
          num3 += comp[17].Phase2;
          num4 += comp[17].Phase3;
        }
        // The totals are fixed here, so later changes to stage values are not seen.
        this.combi[index] = new Combinator.CompS(num2, num3, num4);
      }
    }

    public override int GetBestInd(
      float Q1,
      float Q2,
      float Q3,
      float pQ1,
      float pQ2,
      float pQ3)
    {
      float num1 = 0.0f;
      float MaxValue = float.MaxValue;
      float MinValue = float.MinValue;
      int bestInd = 0;
      int index = 0;
      // This is the residual per phase before any stage is added.
      float Phase1_1 = Q1 - pQ1;
      float Phase2_1 = Q2 - pQ2;
      float Phase3_1 = Q3 - pQ3;
      foreach (Combinator.CompS compS in this.combi)
      {
        float Phase1_2 = Phase1_1 + compS.Phase1;
        float Phase2_2 = Phase2_1 + compS.Phase2;
        float Phase3_2 = Phase3_1 + compS.Phase3;
        // num1 sums only the negative residuals (overcompensation), so it is zero or less. For
        // example, residuals (2, -1, 3) give -1.
        num1 = (double) Phase1_2 < 0.0 ? Phase1_2 : 0.0f;
        if ((double) Phase2_2 < 0.0)
          num1 += Phase2_2;
        if ((double) Phase3_2 < 0.0)
          num1 += Phase3_2;
        // A tie on overcompensation is broken by the smallest total residual. Among equal totals,
        // the earliest index wins.
        if ((double) num1 == (double) MinValue)
        {
          float num2 = Phase1_2 + Phase2_2 + Phase3_2;
          if ((double) num2 < (double) MaxValue)
          {
            MaxValue = num2;
            bestInd = index;
          }
        }
        else if ((double) num1 > (double) MinValue)
        {
          MinValue = num1;
          // The tie-break minimum restarts for the new overcompensation level.
          MaxValue = Phase1_2 + Phase2_2 + Phase3_2;
          bestInd = index;
        }
        ++index;
      }
      // Bit k of the result means comp[k] is on, matching the constructor's indexing.
      return bestInd;
    }

    public void SetCompensators(float Q1, float Q2, float Q3, float pQ1, float pQ2, float pQ3)
    {
      int bestInd = this.GetBestInd(Q1, Q2, Q3, pQ1, pQ2, pQ3);
      int length = this.comp.Length;
      for (int index = 0; index < length; ++index)
        this.comp[index].used = (bestInd & 1 << index) > 0;
    }

    /// <summary>
    /// Holds the summed per-phase values of one combination.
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
