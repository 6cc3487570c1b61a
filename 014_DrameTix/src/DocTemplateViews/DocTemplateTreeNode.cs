/*
 * Tree node labelled with a DocTemplate's doc_id that keeps the template itself, so code handling
 * a selected node can get it back through GetTemplate.
 */
using System.Windows.Forms;
using DrameTix.AD.API;

namespace DocTemplateViews
{
	internal class DocTemplateTreeNode : TreeNode
	{
        public DocTemplateTreeNode(DocTemplate template) : base(template.doc_id)
        {
            SetTemplate(template);
        }
        DocTemplate template;
        public DocTemplate GetTemplate()
        {
            return this.template;
        }
        void SetTemplate(DocTemplate template)
        {
            this.template = template;
        }
	}
}
