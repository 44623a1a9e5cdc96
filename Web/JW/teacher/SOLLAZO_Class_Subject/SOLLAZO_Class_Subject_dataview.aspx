<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Subject_SOLLAZO_Class_Subject_dataview" %>
