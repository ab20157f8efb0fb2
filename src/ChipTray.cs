/*
 * Draws a row of seven 3D chip stacks and turns a chip amount into stack heights and colours. The
 * constructor places each stack, fills every stack to full height in the blank colour and sets the
 * light on every effect. SetAmount rewrites stackSize and stackColor. Draw renders each non-empty
 * stack with the model for its height, coloured from ChipTable, and heights and colours stay until
 * the next SetAmount call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    public class ChipTray
    {
        private static int TRAY_SIZE = 7;
        private static int MAX_STACK = 25;

        /// <summary>
        /// One model per stack height: the entry at index n draws a stack of n + 1 chips, so at
        /// least MAX_STACK entries are needed.
        /// </summary>
        private Model[] chipStacks;
        private int[] stackSize;
        private int[] stackColor;
        private Matrix[] worldMatrix;
        private Matrix projMatrix;
        private long minChip;
        private int minChipIndex;
        private bool isYen;

        public ChipTray(Model[] newModels, Vector3 newPosition, Matrix newRotation,
            Matrix newProj, long newMinChip, bool newYen)
        {
            chipStacks = newModels;
            minChip = newMinChip;
            isYen = newYen;

            // Finds the array position of minChip among the denominations; if none equals it,
            // minChipIndex keeps its default of 0.
            for (int i = 0; i < ChipTable.CHIP_AMOUNT.Length; i++)
            {
                if (ChipTable.CHIP_AMOUNT[i] == minChip)
                {
                    minChipIndex = i;
                    break;
                }
            }

            worldMatrix = new Matrix[TRAY_SIZE];
            projMatrix = newProj;
            stackSize = new int[TRAY_SIZE];
            stackColor = new int[TRAY_SIZE];

            for (int i = 0; i < TRAY_SIZE; i++)
            {
                // Stacks are spaced 1.625 units apart along x before the shared rotation is
                // applied, so the whole row turns together about the origin.
                worldMatrix[i] =
                    Matrix.CreateTranslation(newPosition +
                    new Vector3((float)i * 1.625f, 0, 0)) *
                    newRotation;

                stackSize[i] = MAX_STACK;
                stackColor[i] = (int)ChipTable.Chip.BLANK;
            }

            // The light is set once here on every effect; DrawStack only changes colours and
            // transforms on each draw.
            foreach (Model aChip in chipStacks)
            {
                foreach (ModelMesh aMesh in aChip.Meshes)
                {
                    foreach (Effect currentEffect in aMesh.Effects)
                    {
                        currentEffect.Parameters["Lamp0Pos"].SetValue(
                            Constants.LIGHT_POSITION);
                        currentEffect.Parameters["Lamp0Color"].SetValue(
                            Constants.LIGHT_COLOR);
                    }
                }
            }
        }

        public void Draw(Matrix viewMatrix)
        {
            for (int i = 0; i < TRAY_SIZE; i++)
            {
                // Empty stacks are skipped because no model exists for height zero; height n uses
                // model n - 1.
                if (stackSize[i] > 0)
                {
                    DrawStack(viewMatrix, stackSize[i] - 1, i);
                }
            }
        }

        private void DrawStack(Matrix viewMatrix, int size, int index)
        {
            Matrix[] transforms =
                new Matrix[chipStacks[size].Bones.Count];
            chipStacks[size].CopyAbsoluteBoneTransformsTo(transforms);

            foreach (ModelMesh aMesh in chipStacks[size].Meshes)
            {
                foreach (Effect currentEffect in aMesh.Effects)
                {
                    // The effect's id parameter marks the mesh as shell, core, inset or mark and
                    // picks that part's ChipTable colour for this stack; other ids keep their
                    // previous colour.
                    switch (currentEffect.Parameters["id"].GetValueInt32())
                    {
                        case 1:
                            currentEffect.Parameters["k_d"].SetValue(
                                ChipTable.SHELL_COLOR[stackColor[index]]);
                            break;
                        case 2:
                            currentEffect.Parameters["k_d"].SetValue(
                                ChipTable.CORE_COLOR[stackColor[index]]);
                            break;
                        case 3:
                            currentEffect.Parameters["k_d"].SetValue(
                                ChipTable.INSET_COLOR[stackColor[index]]);
                            break;
                        case 4:
                            currentEffect.Parameters["k_d"].SetValue(
                                ChipTable.MARK_COLOR[stackColor[index]]);
                            break;
                    }

                        currentEffect.Parameters["WorldXf"].SetValue(
                            transforms[aMesh.ParentBone.Index] * worldMatrix[index]);
                        // Normals need the inverse transpose of the world matrix to stay correct
                        // when the world matrix scales unevenly.
                        currentEffect.Parameters["WorldITXf"].SetValue(
                            Matrix.Transpose(Matrix.Invert(
                            transforms[aMesh.ParentBone.Index] * worldMatrix[index])));
                        currentEffect.Parameters["WvpXf"].SetValue(
                            transforms[aMesh.ParentBone.Index] *
                            worldMatrix[index] * viewMatrix * projMatrix);
                        currentEffect.Parameters["ViewIXf"].SetValue(
                            Matrix.Invert(viewMatrix));
                }

                aMesh.Draw();
            }
        }

        public void SetAmount(long amount)
        {
            long chipCount = 0;

            // A yen amount is scaled by 100 before it is split into ChipTable denominations.
            if (isYen)
            {
                amount *= 100;
            }

            // Fills stacks from the right. For stack i, it takes the first denomination from
            // minChipIndex on whose chip count fits within MAX_STACK * i, leaving room in the i
            // stacks to its left. Example with denominations 1 then 5, amount 200, at i = 6: 200
            // ones exceed 150, but 40 fives fit, so the stack gets 25 fives and 75 remains.
            for (int i = TRAY_SIZE - 1; i >= 0; i--)
            {
                for (int j = minChipIndex; j < ChipTable.CHIP_AMOUNT.Length; j++)
                {
                    chipCount = amount / ChipTable.CHIP_AMOUNT[j];

                    // At i = 0 the bound is zero, so only a denomination giving zero chips
                    // qualifies, and stack 0 is left for the loop below. If no denomination fits,
                    // the stack keeps its old size and colour.
                    if (chipCount <= (MAX_STACK * i))
                    {
                        if (chipCount < MAX_STACK)
                        {
                            stackSize[i] = (int)chipCount;
                            amount -= (ChipTable.CHIP_AMOUNT[j] * chipCount);
                        }
                        else
                        {
                            stackSize[i] = MAX_STACK;
                            amount -= (ChipTable.CHIP_AMOUNT[j] * MAX_STACK);
                        }

                        stackColor[i] = j;

                        break;
                    }
                }
            }

            // Puts what remains into stack 0 with the first denomination, scanning down from the
            // end to minChipIndex, that yields at least one chip; if none does, stack 0 keeps what
            // the first loop set.
            for (int i = ChipTable.CHIP_AMOUNT.Length - 1; i >= minChipIndex; i--)
            {
                chipCount = amount / ChipTable.CHIP_AMOUNT[i];

                if (chipCount > 0)
                {
                    stackSize[0] = (int)chipCount;
                    stackColor[0] = i;

                    break;
                }
            }
        }
    }
}
